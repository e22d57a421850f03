/*
 * Chooses which vehicle appears in the scene. The static v2D string survives a scene reload. Awake
 * reads it and shows the matching vehicle at the spawn point. The OnGUI buttons set it and reload
 * the current level, so the choice takes effect on the reload.
 */
using UnityEngine;


public class VehicleChoose : MonoBehaviour {

    public GameObject Coupe;
    public GameObject PickUp;
    public GameObject BigFoot;
    public GameObject Moto;
    public GameObject Bike;
    public GameObject spawnPoint;

    /// <summary>
    /// Static so the value outlives Application.LoadLevel. Before any button is pressed, the bike
    /// is shown.
    /// </summary>
    public static string v2D = "ShowBike";

	void Awake ()  {

		// Each Show method first deactivates all five vehicles, then activates one and moves it to
		// the spawn point.
		if(v2D == "ShowCoupe") { ShowCoupe(); }
	   	if (v2D == "ShowPickUp") { ShowPickUp(); }
	   	if (v2D == "ShowBigFoot") { ShowBigFoot(); }
       	if (v2D == "ShowMoto") { ShowMoto(); }
       	if (v2D == "ShowBike") { ShowBike(); }
		
		// "Insane" runs no Show method. It activates four vehicles where they stand, and the Bike
		// keeps whatever state the scene gave it.
		if (v2D == "Insane") {
			Coupe.SetActive(true);
			PickUp.SetActive(true);
			BigFoot.SetActive(true);
			Moto.SetActive(true);
		}


	}


    void OnGUI() {
        // Buttons are 110 by 40, 10 pixels from the left and 50 up from the bottom. Each next
        // button starts 130 to the right, leaving 20-pixel gaps, so the sixth starts at x = 660.
        Rect pos = new Rect(10, Screen.height - 50, 110, 40);
        float width = 100 + 30;
		if(GUI.Button(pos, "Coupe")) {v2D = "ShowCoupe"; Application.LoadLevel(Application.loadedLevelName);}
        pos.x += width;
		if(GUI.Button(pos, "PickUp")) {v2D = "ShowPickUp"; Application.LoadLevel(Application.loadedLevelName);}
        pos.x += width;
		if(GUI.Button(pos, "Big Foot")) {v2D = "ShowBigFoot"; Application.LoadLevel(Application.loadedLevelName);}
        pos.x += width;
		if(GUI.Button(pos, "Moto")) {v2D = "ShowMoto"; Application.LoadLevel(Application.loadedLevelName);}
        pos.x += width;
		if(GUI.Button(pos, "Bike")) {v2D = "ShowBike"; Application.LoadLevel(Application.loadedLevelName);}
        pos.x += width;
		if(GUI.Button(pos, "Challenge :)")) {v2D = "Insane";  Application.LoadLevel(Application.loadedLevelName);}
    }

    public void disableAll() {
        Coupe.SetActive(false);
        PickUp.SetActive(false);
        BigFoot.SetActive(false);
        Moto.SetActive(false);
        Bike.SetActive(false);
    }

    void ShowCoupe() {
        disableAll();
        Coupe.SetActive(true);

        // The vehicle is placed after activation, so it appears at the spawn point and not where
        // it sat in the scene.
        Coupe.transform.position = spawnPoint.transform.position;


    }

    void ShowPickUp() {
        disableAll();
        PickUp.SetActive(true);

        PickUp.transform.position = spawnPoint.transform.position;




    }

    void ShowBigFoot() {
        disableAll();
        BigFoot.SetActive(true);
        BigFoot.transform.position = spawnPoint.transform.position;

    }

    void ShowBike() {
        disableAll();
        Bike.SetActive(true);

        Bike.transform.position = spawnPoint.transform.position;


    }

    void ShowMoto() {
        disableAll();
        Moto.SetActive(true);

        Moto.transform.position = spawnPoint.transform.position;


    }

}
