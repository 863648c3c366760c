// Stand-in for Fiksu (Fiksu install-tracking SDK, a component on the Module/Fiksu prefab). Analytics record nothing
// here: registration and purchase events go nowhere.
using UnityEngine;

public class Fiksu : MonoBehaviour
{
	public static void Initialize()
	{
	}

	public static void UploadRegistrationEvent(string username)
	{
	}

	public static void UploadPurchaseEvent(string username, double price, string currency)
	{
	}
}
