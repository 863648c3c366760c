/*
 * Decides, at most once per day of the month, whether the intro movie plays, keeping the last play
 * day as a single integer line in intro.txt under Application.persistentDataPath. IsShowIntroMovie
 * reloads the file on every call and then compares the stored number with today. To record a play,
 * a caller sets the day with ChangeLastPlayDay and then calls SaveIntroData, which writes whatever
 * the field holds at that moment.
 */
using UnityEngine;
using System.IO;

public class IntroInfo
{
	public IntroInfo()
	{
	}

	/// <summary>
	/// The starting value lies far outside 1 to 31, so no day can match it.
	/// </summary>
	static private int		m_iLastPlayDay		= -1000000;
	static public int nLastPlayDay
	{
		get { return m_iLastPlayDay; }
	}
	static public void ChangeLastPlayDay( int nLastPlayDay )
	{
		m_iLastPlayDay	= nLastPlayDay;
	}

	static public bool IsShowIntroMovie()
	{
		LoadIntroData();

		// Only the day of the month is compared: a stored 5 also suppresses the movie on the 5th
		// of a later month, while -1, 0 and the starting value never match.
		System.DateTime dtNow = System.DateTime.Now;
		
		// 같은 날이면 플레이 무비 안봄
		if( nLastPlayDay == dtNow.Day )
			return false;
		
		return true;
	}
	
	#region // 파일 처리
	static void LoadIntroData()
    {
        string		tempStr	= Application.persistentDataPath + "/intro.txt";

        try
        {
            if ( File.Exists( tempStr ) )
            {
                FileStream fs = new FileStream( tempStr, FileMode.Open, FileAccess.Read );
                StreamReader sr = new StreamReader( fs, System.Text.Encoding.Default );
                sr.BaseStream.Seek( 0, SeekOrigin.Begin );
				
                string strText	= string.Empty;
				
                strText	= sr.ReadLine();
                // A first line that is not a number makes TryParse leave 0, which matches no day,
                // so the movie shows.
                int.TryParse( strText, out m_iLastPlayDay );
				
                sr.Close();
				
				if(D.L)
                	Debug.Log("Load Intro Data Success.");
            }
            else
            {
                // No file means no recorded day; -1 matches no day.
                m_iLastPlayDay	= -1;
            }
        }
        catch (System.Exception e)
        {
			if(D.L)
            	Debug.LogError("LoadIntroData Exception : " + e.Message);
        }

		ChangeLastPlayDay( m_iLastPlayDay );
    }
	
	static public void SaveIntroData()
    {
        string		tempStr	= Application.persistentDataPath + "/intro.txt";
        
        try
        {
            // FileMode.Create truncates an existing file, so the single new line replaces the old
            // content.
            FileStream fs = new FileStream( tempStr, FileMode.Create, FileAccess.Write );
            StreamWriter sw = new StreamWriter( fs, System.Text.Encoding.Default );
            sw.BaseStream.Seek( 0, SeekOrigin.Begin );

            sw.WriteLine(m_iLastPlayDay.ToString());
            
            sw.Close();
			
			if(D.L)
            	Debug.Log("Save Intro Data Success.");
        }
        catch (System.Exception e)
        {
			if(D.L)
            	Debug.LogError("SaveIntroData Exception : " + e.Message);
        }
    }
	#endregion // 파일 처리

}
