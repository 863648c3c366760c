// Stand-in for IosGameCenter (the iOS Game Center plug-in); the game only holds a reference to one, never made here.
public class IosGameCenter
{
}
