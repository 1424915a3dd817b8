/*
 * Drives a player-controlled plane on a runway. Each frame, Update casts rays from hCamera through
 * mouse clicks and touches onto button objects, sets the flags isStart, isBreak, isTurn,
 * isLeftTurn and isRightTurn, and then turns those flags into speed, movement and yaw. Collision
 * and trigger entries with tagged or named colliders switch the follow camera by sending SetTar
 * messages to the object named "Main Camera", change MaxSpeed, show signs, and start coroutines
 * that halt the plane, wait, and hand the controls back. Crossing a "start" collider can set
 * isCheck; once speed then falls to zero, Update activates the destinations and schedules Success,
 * which shows the success dialog once. The count field carries progress between successive "start"
 * crossings in levels 5 and 6, and semifinal advances it on level 6.
 */
using UnityEngine;
using System.Collections;

public class PlaneControl : MonoBehaviour {

	//chỉ sử dụng trong điểm 2, dùng để tạo hành khách bay
	public GameObject[] persons;

	//chỉ sử dụng trong điểm 2, dùng để tạo các điểm đến
	public GameObject[] destination;

	//vệt màu đỏ khi quẹo phải
	public GameObject r1;

	//vệt đỏ khi quẹo trái
	public GameObject l1;

	//con người bên lề, xung quanh sân bay
	public GameObject human1;

	//điểm 2, gameObject này dùng để hiển thị cho người chơi thông báo mưa
	public GameObject human2;

	//điểm 2, dùng để hiển thị thông báo người chơi sẽ phải phanh dừng khi đến bàn đạp sắt ở điểm 2
	public GameObject human3;

	//mưa hiệu ứng ở điểm 2
	public GameObject rain;

	//bộ phím điều khiển, dùng ở màn 6 khi đến nơi dừng của điểm 2
	public GameObject controls;

	//chỉ đùng ở các màn 5, 6, dùng để tạo các người đang ra sân bay
	public GameObject person1;
	public GameObject person2;
	public GameObject person3;
	public GameObject person4;
	public GameObject person5;
	public GameObject person6;

	//dùng để chắn lối đi, chỉ để người chơi đi vào khu vực an toàn khi đến nơi dừng của điểm 2
	public GameObject stopBarrier;

	//cái này cũng để chắn đường, nhưng là chắn cả trong khu vực an toàn, khi người chơi cách nơi dừng của điểm 2 5 đơn
	//vị sẽ hiển thị thông báo yêu cầu phanh và chắn cả đường này
	public GameObject stop2;
	/// <summary>
	/// Read only by the touch branch for btnFly; a touch that ends on btnFly sets it back to true.
	/// </summary>
	private bool isTouch = true;
	private bool isStopShow = true;

	//Bien speed dong
	public float speed;

	//Bien Max Speed
	public float MaxSpeed;
	/// <summary>
	/// Yaw in degrees, applied about the Y axis. A held left turn subtracts 0.4 per frame and a
	/// held right turn adds 0.4. The value is never wrapped, so it can pass 360 or go negative,
	/// which Quaternion.Euler accepts.
	/// </summary>
	public float turn = 360f;

	//Start
	public bool isStart;
	/// <summary>
	/// When true, Update holds the rotation at the current turn angle; it is forced back to true
	/// whenever speed is 7 or less and when a turn button is released.
	/// </summary>
	public bool isTurn;
	public bool isLeftTurn;
	public bool isRightTurn;

	//hai icon cho nút thả từ forward thành reverse trong điểm 3
	public Sprite reverse;
	public Sprite forward;
	public bool isBreak;
	public bool isAchive;

	//phần này dùng để xử lý lỗi người chơi không dừng đúng vạch stop ở cuối sân bay khi về đích
	public bool isCheck;
	private bool isAnimate;
	/// <summary>
	/// Turned on by the finish check; from then on Update moves every destination object forward
	/// each frame.
	/// </summary>
	private bool isAnimatePoint2;
	private int i;
	private int personCount;
	private float l;
	private float r;
	private float stright;
	public float left;
	public float right;
	private int touchCount;
	/// <summary>
	/// Toggle state for innerCamera, 0 for off and 1 for on, flipped by the "camera" button.
	/// </summary>
	private int innerCam;
	private int destinationCount;

	//mang 3 XBOX
	private Touch touch;
	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Progress counter for levels 5 and 6: 0 before the first halt at "start", 1 after it. On
	/// level 5 it is raised at the crossing itself; on level 6 it is raised at the end of
	/// semifinal.
	/// </summary>
	private int count;
	//end
	private bool taskfail = true;
	/// <summary>
	/// Guard that lets Success open the success dialog only on its first call.
	/// </summary>
	private bool taskcomplete = true;

	//mang camera
	public Camera hCamera;
	public Camera mainCamera;
	public Camera innerCamera;

	//mang 6 nut
	public GameObject btnFly;
	public GameObject btnLeft;
	public GameObject btnRight;
	public GameObject btnPause;
	public GameObject btnBreak;
	public GameObject horn;
	public GameObject camera;
	public GameObject breakText;
	public GameObject stopSignal;
	public GameObject goSignal;
	public GameObject rainStopText;
	public GameObject rainGoText;


	//mang Clip am thanh
	public AudioClip HornSound;


	// Use this for initialization
	void Start () {

		// The array lengths are cached here once, so loops that use these counts do not see later
		// changes to the arrays' sizes.
		isAnimate=true;
		personCount=persons.Length;
		destinationCount=destination.Length;
		Debug.Log("isAnimate True");
	}

	/// <summary>
	/// Ends the isAnimate phase and hides every object in persons. btnFly is activated inside the
	/// loop, so if persons is empty, btnFly stays as it was.
	/// </summary>
	void PersonDestroyPoint1()
	{ //hàm này đã quá lỗi thời
		isAnimate=false;
		for(int i=0;i<personCount;i++)
		{
			persons[i].SetActive(false);
			btnFly.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update () {
	
		if(isStopShow)
		{

		}

		if(isAnimate)
		{

		}

		// Each destination slides along its own forward axis by 0.02 units per frame, scaled by
		// timeScale rather than deltaTime. At 60 fps this is 1.2 units per second, and a timeScale
		// of 0 freezes it. btnFly is hidden on each pass.
		if(isAnimatePoint2)
		{
			Debug.Log("isAnimatePoint2 True"+ destinationCount);
			for(int i=0;i<destinationCount;i++)
			{
				destination[i].transform.position +=destination[i].transform.forward * Time.timeScale * 0.02f;
				btnFly.SetActive(false);
			}
		}

		if(isCheck==true)
		{
	
			// Finish check after "start": once braking brings speed to 0, destinations appear, the
			// camera switches with SetTar4, and Success runs 2.5 s later. isCheck is not cleared
			// here, so while speed stays 0 this repeats every frame; the taskcomplete guard in
			// Success keeps the dialog to one showing.
			if(speed<=0)
				{
					isAnimatePoint2=true;
					Debug.Log("Animation at Ending Point");
					for(int i=0;i<destination.Length;i++)
					{
						destination[i].SetActive(true);
					}

					GameObject.Find("Main Camera").SendMessageUpwards("SetTar4");
					Invoke("Success", 2.5f);
				}
		}

		// At 7 or below (for example, 7 or 6.9), any turn is cancelled and both red trails are
		// hidden. Turning therefore needs a speed above 7, such as 7.1.
		if(speed==7 || speed<7)
		{//xu li vet do bien mat khi toc do <=7
			isTurn=true;
			isLeftTurn=false;
			isRightTurn=false;
			r1.SetActive(false);
			l1.SetActive(false);
		}else
		{
			r1.SetActive(true);
			l1.SetActive(true);
		}

		//cai nay dung de cho match khop voi toa do
		Vector3 fwd=transform.TransformDirection(Vector3.down);
		if(Physics.Raycast(transform.position,fwd,out hit, 7.5f))
		{

		}


		//doan nay la phan tuong tac voi nut bam
		if(Input.GetMouseButtonDown(0))
		{
			ray = hCamera.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray,out hit))
			{

				if(hit.collider.gameObject == btnFly)
				{
					// btnFly toggles between driving and braking. While driving it shows the
					// reverse sprite, and while braking it shows forward.
					if(isStart) 
					{
						btnFly.GetComponent<SpriteRenderer>().sprite = forward;
						isStart=false;
						Debug.Log("Apply Break");
						isBreak=true;
					}
					
					else{
						btnFly.GetComponent<SpriteRenderer>().sprite = reverse;
						isStart = true;
						isBreak=false;
						Debug.Log("Apply Gas");
					}
				
					
				}
				// Left and right start a held turn that lasts until the release handler below
				// clears it.
				if(hit.collider.gameObject==btnLeft)
				{
					isTurn=false;
					isLeftTurn=true;
				}
				
				if(hit.collider.gameObject==btnRight)
				{
					isTurn=false;
					isRightTurn=true;
				}

				if(hit.collider.gameObject==btnPause)
				{//pause
					// Mouse pause also hides the inner camera; the touch pause below does not.
					GameObject.FindWithTag("Plane").GetComponent<GameDialogs>().Dia_Paused(true);
					innerCamera.gameObject.SetActive(false);
				}

				if(hit.collider.name=="horn")
				{

					Debug.Log("Horn");
					GetComponent<AudioSource>().PlayOneShot(HornSound);
				}

				if(hit.collider.name=="camera")
				{


					// Alternates the inner camera on and off with each click, using innerCam as
					// the state.
					if(innerCam==0)
					{
						Debug.Log("Inner Cam ON");
						innerCamera.gameObject.SetActive(true);
						innerCam=1;
					}

					else 
					{
						innerCamera.gameObject.SetActive(false);
						innerCam=0;
					}
				}
			}
		}
		// A release only ends a turn if the cursor is still over that button. Releasing elsewhere
		// keeps turning until speed drops to 7 or below.
		if(Input.GetMouseButtonUp(0))
		{
			ray = hCamera.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray,out hit))
			{

				if(hit.collider.gameObject==btnLeft)
				{
					isTurn=true;
					isLeftTurn=false;
				}
				
				if(hit.collider.gameObject==btnRight)
				{
					isTurn=true;
					isRightTurn=false;
				}

			}
		}


		//Input tu mobild
		touchCount=Input.touchCount;
		for(i=0;i<touchCount;i++)
		{
			touch=Input.GetTouch(i);
			
			ray = hCamera.ScreenPointToRay(touch.position);
			
			if(Physics.Raycast(ray,out hit))
			{
				if(touch.phase==TouchPhase.Began)
				{
					//hit cai nut line up
					if(hit.collider.gameObject==btnFly && !isTouch)
					{


						if(isStart) 
						{
							isTouch=false;
							btnFly.GetComponent<SpriteRenderer>().sprite = forward;
							isStart=false;
							Debug.Log("Apply Break");
							isBreak=true;
						}
						
						else{
							isTouch=false;
							btnFly.GetComponent<SpriteRenderer>().sprite = reverse;
							isStart = true;
							isBreak=false;
							Debug.Log("Apply Gas");
						}
						
					}
					if(hit.collider.gameObject==btnLeft)
					{
						isTurn=false;
						isLeftTurn=true;
					}
					
					if(hit.collider.gameObject==btnRight)
					{
						isRightTurn=true;
						isTurn=false;
					}

					if(hit.collider.gameObject==btnPause)
					{//pause
						GameObject.FindWithTag("Plane").GetComponent<GameDialogs>().Dia_Paused(true);
					}
				}



				// An ended touch over a turn button stops that turn, mirroring the mouse release.
				if (touch.phase == TouchPhase.Ended)
				{
					if(hit.collider.gameObject == btnFly )
					{
						Debug.Log("TouchPhase Ended");
						isTouch=true;
					}
					
					if(hit.collider.gameObject==btnLeft)
					{
						isTurn=true;
						isLeftTurn=false;
					}
					if(hit.collider.gameObject==btnRight)
					{
						isTurn=true;
						isRightTurn=false;
					}
					}
					
				}
					
						
			}

		//doan nay phan Phanh Da
		if(isStart==true)
			{
				//Lam cho may bay ấm khi khởi động
				speed-=transform.forward.y;
				// After the pitch adjustment above (a nose-up forward.y lowers speed and a
				// nose-down one raises it, with no change on level ground), the plane moves at the
				// current speed. It then gains 0.1 per frame while below MaxSpeed, so it can
				// overshoot slightly: 29.95 becomes 30.05 with a cap of 30.
				transform.position +=transform.forward * Time.deltaTime * speed;
				if(speed < MaxSpeed)
				{
					speed=speed+0.1f;
				}
		}
				

				
				// Braking still moves the plane this frame, then removes 0.35 and clamps at 0. For
				// example, 1 becomes 0.65, then 0.3, then 0. isBreak is never cleared here, so the
				// plane stays stopped until btnFly is pressed. Clearing isStart stops the
				// acceleration block from running on the next frame.
				if(isBreak==true)
				{
					isStart=false;
					transform.position +=transform.forward * Time.deltaTime * speed;
					if(speed>0)
					{
						speed=speed-0.35f;
					}
					if(speed<0)
					{
						speed=0;
					}
					
					
				
				}








				
				// Setting rotation from the Euler angle (0, turn, 0) each frame also zeroes any
				// pitch and roll.
				if(isTurn==true)
				{
					transform.rotation=Quaternion.Euler(new Vector3(0,turn,0));
					
				}
				
				if(isLeftTurn==true)
				{
					// The Slerp factor Time.time*2 exceeds 1 after half a second of play. Slerp
					// clamps it, so the rotation lands on the target at once, and the turn rate
					// comes from the 0.4 degree step per frame (24 degrees per second at 60 fps).
					transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.Euler(new Vector3(0,turn,0)),Time.time*2);
					turn=turn-0.4f;
					
				}
				if(isRightTurn==true)
				{
					transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.Euler(new Vector3(0,turn,0)),Time.time*2);
					turn=turn+0.4f;
					
				}
				


		
	}










	/// <summary>
	/// Handles solid collisions. Each check is a separate if statement, matched by tag or name, and
	/// most of them disable the hit BoxCollider first so they fire only once. Level checks use the
	/// build index in Application.loadedLevel.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log("OnCollisionEnter is Calling "+ collision.gameObject.name);
		if(collision.collider.tag=="CameraChange")
		{
			collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.Find("Main Camera").SendMessageUpwards("SetTar2");
			// In Rotate, the second argument is the angle in degrees and the first only gives the
			// axis. Levels other than 3, 5 and 6 turn the camera 240 degrees, while levels 5 and 6
			// switch to SetTar5 and turn 360 degrees.
			if(Application.loadedLevel!=5 && Application.loadedLevel!=6 && Application.loadedLevel !=3)
			{
				GameObject.Find("Main Camera").transform.Rotate(Vector3.up *Time.deltaTime,240);
			}
			if(Application.loadedLevel==5)
			{
				GameObject.Find("Main Camera").SendMessageUpwards("SetTar5");
				GameObject.Find("Main Camera").transform.Rotate(Vector3.up *Time.deltaTime,360);
			}
			if(Application.loadedLevel==6)
			{
				GameObject.Find("Main Camera").SendMessageUpwards("SetTar5");
				GameObject.Find("Main Camera").transform.Rotate(Vector3.up *Time.deltaTime,360);
			}
		}
		
		if(collision.collider.tag=="corner")
		{
			// A corner halts the plane and caps acceleration at 30 until an "out" or "outofcorner"
			// collider restores 100.
			collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.Find("Main Camera").SendMessageUpwards("SetTar3");
			speed=0;
			MaxSpeed=30;
		}
		
		if(collision.collider.tag=="out")
		{
			collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.Find("Main Camera").SendMessageUpwards("SetTar1");
			MaxSpeed=100;
		}
		
		if(collision.collider.tag=="outofcorner")
		{
			collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.Find("Main Camera").SendMessageUpwards("SetTar6");
			MaxSpeed=100;
		}
		
		if(collision.collider.name=="showtext")
		{	
			collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			breakText.SetActive(true);
			Debug.Log("Show Text");
		}
		
		
		
		if(collision.collider.name=="start")
		{
			// Outside levels 5 and 6, crossing "start" arms the finish check.
			if(Application.loadedLevel!=5 && Application.loadedLevel !=6 )
			{
				collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
				isCheck=true;
				breakText.SetActive(false);
			}
			
			// First level-5 crossing: count goes from 0 to 1, the plane halts, controls are
			// hidden, person1 to person3 appear, and semifinal hands control back later. Only a
			// second collider named "start" can reach the count==1 branch, because this one is
			// disabled. Level 6 has no branch in this handler.
			if(Application.loadedLevel==5 && count==0)
			{
				count++;
				// khi level =5 san bay, tat collider di
				collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;

				speed=0;
				isBreak=true;
				breakText.SetActive(false);

				//vo hieu hoa keyboard
				controls.SetActive(false);
				
				//bat nguoi         
				person1.SetActive(true);
				person2.SetActive(true);
				person3.SetActive(true);
				
				StartCoroutine("semifinal");
			}
			
			else if(Application.loadedLevel==5 && count==1)
			{
				collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
				isCheck=true;
				breakText.SetActive(false);
			}
			
			
		}
		
		if(collision.collider.name=="signal1")
		{
			// A stop signal appears and the bystander starts walking. signal() then fails the run
			// if the plane is still moving 9 s later.
			collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			stopSignal.SetActive(true);
			human1.GetComponent<Movement1>().enabled=true;
			human1.GetComponent<Animator>().enabled=true;
			
			StartCoroutine(signal());
		}
		
		if(collision.collider.name=="signal2")
		{
			collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			stopSignal.SetActive(true);
			human2.GetComponent<Movement1>().enabled=true;
			human2.GetComponent<Animator>().enabled=true;
			
			StartCoroutine(signal());
		}
		
		if(collision.collider.name=="signal3")
		{
			collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			stopSignal.SetActive(true);
			human3.GetComponent<Movement1>().enabled=true;
			human3.GetComponent<Animator>().enabled=true;
			
			StartCoroutine(signal());
		}
		
		
		if(collision.collider.name=="Rain")
		{
			// Dims the light to 0.2, shows the rain effect and starts the timed halt. The "Snow"
			// case below does the same.
			collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.Find("Directional light").GetComponent<Light>().intensity=0.2f;
			rain.SetActive(true);
			
			StartCoroutine(rainStart());
			
		}
		
		if(collision.collider.name=="Snow")
		{
			collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.Find("Directional light").GetComponent<Light>().intensity=0.2f;
			rain.SetActive(true);
			
			StartCoroutine(snowStart());
		}
		
		if(collision.collider.tag=="stop")
		{
			collision.collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			// A "stop" collider ends the game with the game-over dialog.
			GameObject.FindWithTag("Plane").GetComponent<GameDialogs>().Dia_GameOver();
			
			
		}
	}
	
	/// <summary>
	/// Ends a passenger halt 3.5 s after it starts: it hides the passengers, re-enables the
	/// controls, opens stopBarrier and makes the body non-kinematic.
	/// </summary>
	IEnumerator semifinal()
	{
		yield return new WaitForSeconds(3.5f);
		person1.SetActive(false);
		person2.SetActive(false);
		if(Application.loadedLevel==5)
		{
			Debug.Log("In semifinal");
			person3.SetActive(false);
		}
		
		// On level 6, count is checked before the increment below. The first run sees 0 and skips
		// this branch, leaving count at 1. The second run sees 1, also hides person4 and person5,
		// opens stop2, and leaves count at 2.
		if(Application.loadedLevel==6 && count==1)
		{
			person4.SetActive(false);
			person5.SetActive(false);
			
			stop2.GetComponent<BoxCollider>().enabled=false;
		}
		
		controls.SetActive(true);
		
		stopBarrier.GetComponent<BoxCollider>().enabled=false;

		GetComponent<Rigidbody>().isKinematic=false;
		
		
		
		if(Application.loadedLevel==6)
		{
			count++;
		}
		
		Debug.Log("In semifinal");
		
		
	}
	/// <summary>
	/// Timed weather halt. After 1 s the plane is frozen (speed 0, braking, kinematic, controls
	/// hidden). After 2.5 s more, a counter shows 1 to 10, one number per second. Light, controls
	/// and the go text then return, and physics resumes about 16 s after the start. Because isBreak
	/// stays set, the player must press btnFly to move again.
	/// </summary>
	IEnumerator snowStart()
	{
		
		
		yield return new WaitForSeconds(1);
		rainStopText.SetActive(true);
		controls.SetActive(false);
		speed=0;
		isBreak=true;
		GetComponent<Rigidbody>().isKinematic=true;
		
		yield return new WaitForSeconds(2.5f);
		rainStopText.GetComponent<TextMesh>().text="1";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="2";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="3";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="4";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="5";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="6";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="7";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="8";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="9";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="10";
		yield return new WaitForSeconds(1);
		rainStopText.SetActive(false);
		rainGoText.SetActive(true);
		GameObject.Find("Directional light").GetComponent<Light>().intensity=0.6f;
		controls.SetActive(true);
		rain.SetActive(false);
		yield return new WaitForSeconds(2.5f);
		rainGoText.SetActive(false);
		
		
		GetComponent<Rigidbody>().isKinematic=false;
	}
	
	/// <summary>
	/// Same sequence and timing as snowStart, started by the "Rain" collider.
	/// </summary>
	IEnumerator rainStart()
	{
		yield return new WaitForSeconds(1);
		rainStopText.SetActive(true);
		controls.SetActive(false);
		speed=0;
		isBreak=true;
		GetComponent<Rigidbody>().isKinematic=true;
		
		yield return new WaitForSeconds(2.5f);
		rainStopText.GetComponent<TextMesh>().text="1";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="2";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="3";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="4";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="5";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="6";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="7";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="8";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="9";
		yield return new WaitForSeconds(1);
		rainStopText.GetComponent<TextMesh>().text="10";
		yield return new WaitForSeconds(1);
		rainStopText.SetActive(false);
		rainGoText.SetActive(true);
		GameObject.Find("Directional light").GetComponent<Light>().intensity=0.6f;
		controls.SetActive(true);
		rain.SetActive(false);
		yield return new WaitForSeconds(2.5f);
		rainGoText.SetActive(false);
		
		
		GetComponent<Rigidbody>().isKinematic=false;
		
		
	}
	
	
	
	/// <summary>
	/// The player has 9 s to bring speed to 0. The stopSignal check is Unity's object truth test,
	/// which is false if the object was destroyed. Then the stop sign hides and, 2 s later, the go
	/// sign shows for 2 s.
	/// </summary>
	IEnumerator signal()
	{
		
		yield return new WaitForSeconds(9);
		if (stopSignal && speed>0)
		{
			stopSignal.SetActive(false);
			GameObject.FindWithTag("Plane").GetComponent<GameDialogs>().Dia_Failed();
		}
		stopSignal.SetActive(false);
		yield return new WaitForSeconds(2);
		goSignal.SetActive(true);
		yield return new WaitForSeconds(2);
		goSignal.SetActive(false);
	}
    
	/// <summary>
	/// Trigger counterpart of OnCollisionEnter, plus the "end" and failure cases. Several branches
	/// differ from it: "start" disables its collider immediately, and "CameraChange" treats level 3
	/// like other levels and turns only 50 degrees on level 6.
	/// </summary>
	void OnTriggerEnter(Collider collider)
	{
		Debug.Log("Hit with: "+collider.name);
		Debug.Log("Hit with: "+collider.tag);
		Debug.Log("Application loaded level: "+ Application.loadedLevel);
		Debug.Log("Count: " + count);
		if(collider.name=="showtext")
		{	
			collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			breakText.SetActive(true);
			Debug.Log("Show Text");
		}
		
		
		if(collider.name=="end")
		{
			// Leaving through "end" disarms the finish check, so stopping beyond it no longer
			// completes the run.
			isCheck=false;
			Debug.Log("End o ja");
		}
		
		if(collider.name == "polySurface141" || collider.name == "polySurface70")
		{
			// Touching either of these named surfaces fails the run and hides the inner camera.
			GameObject.FindWithTag("Plane").GetComponent<GameDialogs>().Dia_Failed();
			innerCamera.gameObject.SetActive(false);
			taskfail = false;
			Debug.Log(taskfail);
		}
		
		
		if(collider.name=="start")
		{ //neu toa do cham vach xuat phat deu
			
			Debug.Log("First start");
			collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			
			if(Application.loadedLevel!=5 && Application.loadedLevel !=6)
			{
				Debug.Log("On Trigger Enter with Application loadedlevel != 5");
				Debug.Log("Application loaded level: "+ Application.loadedLevel);
				
				isCheck=true;
				breakText.SetActive(false);
			}
			
			// First halt on level 5 or 6 while count is 0. Only level 5 raises count here; level 6
			// waits for semifinal to do it. If the next level-6 "start" is entered within those
			// 3.5 s, count is still 0 and this halt repeats.
			if((Application.loadedLevel==5 || Application.loadedLevel==6) && count==0)
			{
					Debug.Log("On Trigger Enter with Application loadedlevel 5 and count 0");
					Debug.Log("Application loaded level: "+ Application.loadedLevel);

					if(Application.loadedLevel==5) {
						count++;
					}
					
					speed=0;
					GetComponent<Rigidbody>().isKinematic=true;
					isBreak=true;
					breakText.SetActive(false);
					
					//vo hieu hoa keyboard
					controls.SetActive(false);
					
					//bat nguoi         
					person1.SetActive(true);
					person2.SetActive(true);
					
					if(Application.loadedLevel==5)
					{
						person3.SetActive(true);
					}
					
					StartCoroutine("semifinal");
			}
			
			else if(Application.loadedLevel==5 && count==1)
			{
				Debug.Log("On Trigger Enter with Application loadedlevel 5 and count 1");
				Debug.Log("Application loaded level: "+ Application.loadedLevel);
				isCheck=true;
				breakText.SetActive(false);
			}
			
			else if(Application.loadedLevel==6 && count==1)
			{
				Debug.Log("On Trigger Enter with Application loadedlevel 6 and count 1");
				Debug.Log("Application loaded level: "+ Application.loadedLevel);

				speed=0;
				GetComponent<Rigidbody>().isKinematic=true;
				isBreak=true;
				
				breakText.SetActive(false);
				
				//vo hieu hoa keyboard
				controls.SetActive(false);
				
				//bat nguoi         
				person4.SetActive(true);
				person5.SetActive(true);
				
				StartCoroutine("semifinal");
			}
		}
		
		if(collider.tag=="CameraChange")
		{
			collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.Find("Main Camera").SendMessageUpwards("SetTar2");
			if(Application.loadedLevel!=5 && Application.loadedLevel!=6)
			{
				// In Rotate, the second argument is the angle in degrees; levels other than 5 and
				// 6, including level 3 here, turn 240 degrees.
				GameObject.Find("Main Camera").transform.Rotate(Vector3.up *Time.deltaTime,240);
			}
			if(Application.loadedLevel==5)
			{
				GameObject.Find("Main Camera").SendMessageUpwards("SetTar5");
				GameObject.Find("Main Camera").transform.Rotate(Vector3.up *Time.deltaTime,360);
			}
			
			if(Application.loadedLevel==6)
			{
				GameObject.Find("Main Camera").SendMessageUpwards("SetTar5");
				
				GameObject.Find("Main Camera").transform.Rotate(Vector3.up *Time.deltaTime,50);
			}
			
		}
		
		
		if(collider.tag=="corner")
		{
			collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.Find("Main Camera").SendMessageUpwards("SetTar3");
			speed=0;
			MaxSpeed=30;
		}
		
		if(collider.tag=="out")
		{
			collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.Find("Main Camera").SendMessageUpwards("SetTar1");
			MaxSpeed=100;
		}
		
		if(collider.tag=="outofcorner")
		{
			collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.Find("Main Camera").SendMessageUpwards("SetTar6");
			MaxSpeed=100;
		}
		
		
		if(collider.tag=="stop")
		{
			collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject.FindWithTag("Plane").GetComponent<GameDialogs>().Dia_GameOver();
			
			
		}
		
		if(collider.name=="signal1")
		{
			collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			stopSignal.SetActive(true);
			human1.GetComponent<Movement1>().enabled=true;
			human1.GetComponent<Animator>().enabled=true;
			StartCoroutine(signal());
		}
		
		if(collider.name=="signal2")
		{
			collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			stopSignal.SetActive(true);
			human2.GetComponent<Movement1>().enabled=true;
			human2.GetComponent<Animator>().enabled=true;
			
			StartCoroutine(signal());
		}
		
		if(collider.name=="signal3")
		{
			collider.gameObject.GetComponent<BoxCollider>().enabled=false;
			stopSignal.SetActive(true);
			human3.GetComponent<Movement1>().enabled=true;
			human3.GetComponent<Animator>().enabled=true;
			
			StartCoroutine(signal());
		}
		
		
	}

	/// <summary>
	/// Invoked 2.5 s after the finish check fires. Repeated invokes reach this method, but the
	/// taskcomplete flag lets only the first one open the dialog.
	/// </summary>
	void Success() {
		if(taskcomplete) {
			GameObject.FindWithTag("Plane").GetComponent<GameDialogs>().Dia_Success();
			taskcomplete = false;
			Debug.Log(taskcomplete);
		}
	}
}
