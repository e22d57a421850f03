/*
 * Draws an immediate-mode tuning panel for the Vehicle2D on the same GameObject. A toggle button
 * opens a three-tab toolbar, and the selected tab either edits vehicle and wheel values through
 * sliders or shows live speed, torque and per-wheel readings. OnGUI calls only the selected tab
 * method on each GUI pass, and each tab method resets the shared startY cursor to 70 before laying
 * out its rows. The wheel tabs read from the first wheel, so the parts list needs at least one
 * wheel.
 */
using UnityEngine;

public class V2DGameSettingPanel : MonoBehaviour {

	/// <summary>
	/// settingsMode and toolbarIndex are fields because OnGUI rebuilds the whole panel on every GUI
	/// event; locals would lose the open state and the selected tab each time.
	/// </summary>
	private bool settingsMode;
	private int toolbarIndex;
	/// <summary>
	/// Running y position shared by the tab methods; each one restarts it at 70, just below the
	/// 40-high toolbar at y 10, and adds a row spacing before each row.
	/// </summary>
	private float startY;
	/// <summary>
	/// Single saved-color slot for SetGUIColor and RestoreGUIColor; being static, it is shared by
	/// every panel instance.
	/// </summary>
	private static Color GUI_COLOR = Color.white;
	
	void OnGUI(){
	
		string caption;
		
		if(settingsMode)
			caption = "Close Settings";
		else
			caption = "Open Settings";
		
		Rect buttonRect = new Rect(10, 10, 110, 40);
		
		// When the panel is open, the button moves to x 325 so it sits to the right of the
		// toolbar, which spans x 10 to 310.
		if(settingsMode){
			buttonRect = new Rect(325, 10, 110, 40);
		}
		
		if(GUI.Button(buttonRect,caption))
			settingsMode = !settingsMode;
		
		if(settingsMode){
		
			string[] captions = {"General", "Wheels", "Info"};			
			
			toolbarIndex = GUI.Toolbar(new Rect(10, 10, 300, 40), toolbarIndex, captions);
			
			switch(toolbarIndex){
				case 0: GeneralSettings(); break;
				case 1: WheelsSettings(); break;
				case 2: Info(); break;
			}
		}
	}

	/// <summary>
	/// Only the width of 300 is used, and it sizes boxes, labels and sliders.
	/// </summary>
	private Rect position{
		get{return new Rect(10, 0, 300, 20);}
	}

	private float RIGHT_MARGIN{
		get{return 0;}
	}

	private Vehicle2D vehicle{
		get{return this.GetComponent<Vehicle2D>();}
	}

	private Wheel2D wheel{
		get{return vehicle.parts.wheels[0];}
	}

	private void Info(){
		startY = 70;
		float betweenLines = 25;

		// The background box is 330 wide (300 - 0 + 30) and 400 tall, and is drawn first so the
		// labels render over it.
		Rect rect = new Rect(0, startY, position.width - RIGHT_MARGIN + 30, 400);
		GUI.Box(rect, string.Empty);

		// Half the content width, 150: labels sit at x 15 and values start about one column to the
		// right.
		float p = (position.width - RIGHT_MARGIN)/2;

		string info = System.Math.Round(vehicle.speed, 2).ToString();
		startY += betweenLines;
		GUI.Label(new Rect(15,startY,p,30), "Speed:");
		GUI.Label(new Rect(p+ 15,startY,p,30), info);

		startY += betweenLines;
		info = System.Math.Round(vehicle.currentTorgue, 2).ToString();
		GUI.Label(new Rect(15,startY,p,30), "Torgue:");
		GUI.Label(new Rect(p+5,startY,p,30), info);

		startY += betweenLines + 5;
		rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);
		GUI.Label(rect, "Wheels:");

		foreach(Wheel2D w in vehicle.parts.wheels){

			// Refresh clears and refills the list this loop is enumerating, so the method returns
			// at once, because advancing the foreach after that change would throw. The rest of
			// the readout is drawn on the next pass.
			if(w ==null){
				vehicle.parts.Refresh(); return;
			}

			startY += betweenLines;
			GUI.Label(new Rect(15,startY,p,30), w.name);

			startY += betweenLines;
			info = System.Math.Abs(System.Math.Round(w.angularSpeed, 2)).ToString();
			GUI.Label(new Rect(15,startY,p,30), "Angular Speed:");
			GUI.Label(new Rect(p+5,startY,p,30), info);

			startY += betweenLines;
			GUI.Label(new Rect(15,startY,p,30), "Suspension Comp:");
			// The color compares compression distance with the stroke: 90% or more is red, 50% or
			// more is yellow, and anything less is green. For example, stroke 1 with distance 0.6
			// gives yellow. The printed percentage comes from Limit instead, through Wheel2D.
			if(w.suspensionCompressionDistance >= w.suspension.Stroke * 0.9){
				SetGUIColor(Color.red);
			}
			else if(w.suspensionCompressionDistance >= w.suspension.Stroke * 0.5){
				SetGUIColor(Color.yellow);
			}
			else{
				SetGUIColor(Color.green);
			}
			GUI.Label(new Rect(p+5,startY,p,30), w.suspensionCompressionPercentage +"%");
			// Puts back the color saved by SetGUIColor so that later labels are not tinted.
			RestoreGUIColor();

			startY += 10;
		}
	}

	private void WheelsSettings(){
		startY = 70;
		float betweenLines = 25;
		Rect rect = new Rect(0, startY, position.width - RIGHT_MARGIN + 30, 400);
		GUI.Box(rect, string.Empty);

		rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);
		GUI.Label(rect, "Size:");

		startY += betweenLines;
		// Each slider edits the first wheel, and the loop then copies that value to every wheel.
		// While this tab is drawn, a wheel that differed is overwritten.
		wheel.size = GUI.HorizontalSlider(new Rect(5, startY, position.width - RIGHT_MARGIN, 16), wheel.size, 0.1f, 2f);
		foreach(Wheel2D w in vehicle.parts.wheels){
			w.size = wheel.size;
		}

		startY += betweenLines;

		rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);
		GUI.Label(rect, "Weight:");

		startY += betweenLines;
		wheel.mass = GUI.HorizontalSlider(new Rect(5, startY, position.width - RIGHT_MARGIN, 16), wheel.mass, 1, 100);
		foreach(Wheel2D w in vehicle.parts.wheels){
			w.mass = wheel.mass;
		}

		startY += betweenLines;
		rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);
		GUI.Label(rect, "Wheel Tenacity:");
		
		startY += betweenLines;
		wheel.tenacity = GUI.HorizontalSlider(new Rect(5, startY, position.width - RIGHT_MARGIN, 16), wheel.tenacity, 0, 100);
		foreach(Wheel2D w in vehicle.parts.wheels){
			w.tenacity = wheel.tenacity;
		}

		startY += betweenLines;

		rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);
		GUI.Label(rect, "Joint Max Force:");
		
		startY += betweenLines;
		wheel.suspension.maximumForce = GUI.HorizontalSlider(new Rect(5, startY, position.width - RIGHT_MARGIN, 16), wheel.suspension.maximumForce, -100, 100);
		foreach(Wheel2D w in vehicle.parts.wheels){
			w.suspension.maximumForce = wheel.suspension.maximumForce;
		}

		startY += betweenLines;
		rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);
		GUI.Label(rect, "Suspension Limit:");
		
		startY += betweenLines;
		float limit = wheel.suspension.Limit;
		limit = GUI.HorizontalSlider(new Rect(5, startY, position.width - RIGHT_MARGIN, 16), limit, 0, 2);
		foreach(Wheel2D w in vehicle.parts.wheels){
			w.suspension.Limit = limit;
		}
		
		startY += betweenLines;
		rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);
		GUI.Label(rect, "Suspension Spring:");
		
		startY += betweenLines;
		wheel.suspension.Spring = GUI.HorizontalSlider(new Rect(5, startY, position.width - RIGHT_MARGIN, 16), wheel.suspension.Spring, 0, 100);	
		foreach(Wheel2D w in vehicle.parts.wheels){
			w.suspension.Spring = wheel.suspension.Spring;
		}

		startY += betweenLines;
		rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);
		GUI.Label(rect, "Suspension Damper:");

		startY += betweenLines;
		wheel.suspension.Damper = GUI.HorizontalSlider(new Rect(5, startY, position.width - RIGHT_MARGIN, 16), wheel.suspension.Damper, -100, 100);
		foreach(Wheel2D w in vehicle.parts.wheels){
			w.suspension.Damper = wheel.suspension.Damper;
		}
	}

	/// <summary>
	/// mass, drag and angularDrag pass straight to the vehicle rigidbody. torque, tiltPower and
	/// maxSpeed are plain fields that later SetTorque, SetTilt and CalmSpeed calls read.
	/// </summary>
	private void GeneralSettings(){

			startY = 70;
			float betweenLines = 25;
			Rect rect = new Rect(0, startY, position.width - RIGHT_MARGIN + 30, 400);
			GUI.Box(rect, string.Empty);
			
			rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);

			GUI.Label(rect, "Weight:");
			
			startY += betweenLines;
			vehicle.mass = GUI.HorizontalSlider(new Rect(15, startY, position.width - RIGHT_MARGIN, 16), vehicle.mass, 1, 100);
			
			startY += betweenLines;
			rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);
			GUI.Label(rect, "Drag:");
			
			startY += betweenLines;
			vehicle.drag = GUI.HorizontalSlider(new Rect(15, startY, position.width - RIGHT_MARGIN, 16), vehicle.drag, 0, 2);
			
			startY += betweenLines;
			rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);
			GUI.Label(rect, "Angular Drag:");
			
			startY += betweenLines;
			vehicle.angularDrag = GUI.HorizontalSlider(new Rect(15, startY, position.width - RIGHT_MARGIN, 16), vehicle.angularDrag, 0, 2);
			
			startY += betweenLines;
			rect = new Rect(5, startY, position.width - RIGHT_MARGIN, 30);
			GUI.Label(rect, "Tilt Power:");
			
			startY += betweenLines;
			vehicle.tiltPower = GUI.HorizontalSlider(new Rect(15, startY, position.width - RIGHT_MARGIN, 16), vehicle.tiltPower, 0, 100);

			startY += betweenLines;
			rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);
			GUI.Label(rect, "Torque:");
			
			startY += betweenLines + 5;
			vehicle.torque = GUI.HorizontalSlider(new Rect(15, startY, position.width - RIGHT_MARGIN, 16), vehicle.torque, 0, 100);

			startY += betweenLines;
			rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);
			GUI.Label(rect, "Max Speed:");
			
			startY += betweenLines + 5;
			vehicle.maxSpeed = GUI.HorizontalSlider(new Rect(15, startY, position.width - RIGHT_MARGIN, 16), vehicle.maxSpeed, 0.5f, 100);

			startY += betweenLines;
			rect = new Rect(15, startY, position.width - RIGHT_MARGIN, 30);
			GUI.Label(rect, "Max Wheels Rotation Speed:");
			
			startY += betweenLines;
			// This value reaches the wheel rigidbodies only through ApplayLimitations, which
			// Vehicle2D runs in Start, so moving the slider during play leaves the wheels' limit
			// unchanged.
			vehicle.maxWheelsRotationSpeed = GUI.HorizontalSlider(new Rect(5, startY, position.width - RIGHT_MARGIN, 16), vehicle.maxWheelsRotationSpeed, 0, 100);
	}

	/// <summary>
	/// Saves the current GUI.color before tinting. With only one slot, a second call before
	/// RestoreGUIColor overwrites the saved color.
	/// </summary>
	public static void SetGUIColor(Color c){
		GUI_COLOR = GUI.color;
		GUI.color = c;
	}

	public static void RestoreGUIColor(){
		GUI.color = GUI_COLOR;
	}
}
