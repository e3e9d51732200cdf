using UnityEngine;

public class MenuGL : MonoBehaviour
{

    public string Bundle_Id;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void StartGame()
	{
		Application.LoadLevel ("Game");
	}

	public void Rate()
	{
	
			// Bundle_Id must hold the store package id; it is inserted into the link as is.
			Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Bundle_Id +"&hl=ru");

	}
}
