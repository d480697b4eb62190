/*
 * Drives a traffic car forward along z at a fixed speed while it swaps lanes between two x limits
 * on a 6-second timer, blinking a side light while it changes lane or is about to. A forward
 * raycast that meets a "slope" reverses the lane direction once per encounter. Bullets reduce hp;
 * at zero hp, or after falling below y −3, the car spawns an explosion, calls the bike's oto_no
 * and destroys itself.
 */
using UnityEngine;

public class TaxiScrip : MonoBehaviour {

	public float speed = 30;
	public float velocity_x = 20;
	public Transform wheelBL;
	public Transform wheelBR;
	public Transform wheelNL;
	public Transform wheelNR;
	public GameObject explosion;

	public Vector3 center;
	/// <summary>
	/// When left is true the car heads toward higher x (positive velocity_x), that is, toward
	/// x_gioihan_phai.
	/// </summary>
	private bool left;

	private bool move;

	private float time;
	/// <summary>
	/// x_gioihan_trai is the lower x limit and x_gioihan_phai the upper one; MoveHorizontal clamps
	/// the car to them.
	/// </summary>
	public float x_gioihan_trai;
	public float x_gioihan_phai;

	public Transform centerCheck;
	public Transform leftCheck;
	public Transform rightCheck;
	public GameObject denphai;
	public GameObject dentrai;
	private bool batden;
	private bool checkSlope;
	private float timeToThink;
	/// <summary>
	/// Countdown to the next blink toggle: the first toggle comes after 0.1 s and later ones every
	/// 0.5 s.
	/// </summary>
	private float thoigiantatbatden = 0.1f;
	private Vector3 vitridatxe;
	private bool dennhapnhay;

	public GameObject hieuungno;
	public int hp = 75;
	
	private BikeControler bikeControl;
	private CoinInfo coininfo;
	
	//Cached transform and rigidbody
	Transform tr;
	Rigidbody rid;

	/// <summary>
	/// Caching the components here means tr and rid are ready before Start reads them.
	/// </summary>
	void OnEnable(){
		tr = transform;
		rid = rigidbody;
	}

	void Start(){
		denphai.SetActive(false);
		dentrai.SetActive(false);
		vitridatxe = tr.position ;

		move = true;

		// A car that starts on the lower-x side of BikeControler.race_center first heads toward
		// the upper limit. Since move starts true, the first lane change begins at once.
		if (tr.position.x < BikeControler.race_center)
			left = true;
		else
			left = false;

		bikeControl = GameObject.Find("Motorcycle").GetComponent<BikeControler> ();
		coininfo = GameObject.Find("CoinInfo").GetComponent<CoinInfo> ();
	}

	/// <summary>
	/// Moves the car back to its spawn position, shifted by z along the road, and tags it "enemy".
	/// </summary>
	private void SetVitri(int z){
		tr.position = new Vector3(vitridatxe.x, vitridatxe.y, vitridatxe.z + z);
		this.gameObject.tag = "enemy";
	}
	
	void Update () {
		if (batden) {
			thoigiantatbatden -=Time.deltaTime;
			if(thoigiantatbatden <=0){
				thoigiantatbatden = 0.5f; 
				if(!dennhapnhay) dennhapnhay =true;
				else dennhapnhay = false;
			}
			// During a lit phase, left lights denphai and otherwise dentrai; an unlit phase turns
			// both off.
			if(dennhapnhay){
				if(left){
					dentrai.SetActive(false);
					denphai.SetActive(true);
				}
				else{
					dentrai.SetActive(true);
					denphai.SetActive(false);
				}
			}
			else{
				dentrai.SetActive(false);
				denphai.SetActive(false);
			}
			
		}
		else{
			dentrai.SetActive(false);
			denphai.SetActive(false);
		}
		// The timer turns the lights on at 4.5 s, and at 6 s it restarts and begins a lane change.
		// The lights therefore stay on during a lane change and for the 1.5 s before the next one.
		time += Time.deltaTime;
		if (time >= 4.5f) {
			batden = true;
		}
		if (time >= 6) {
			time = 0;
			move = true;
		}

		if (!move && time < 4.5f) {
			batden =false;
		}

		if(move){
			batden = true;
		}

	}
	
	void FixedUpdate () {
		// Falling below y −3 counts as destroyed and has the same effects as being shot down,
		// except that no hit is added.
		if (tr.position.y < -3) {
			Instantiate (explosion, tr.position, tr.rotation);
			bikeControl.oto_no ();
		
			
			Destroy (this.gameObject);
		}
		
		// Wheels spin in proportion to forward speed. At velocity.z 30 and a 0.02 s step, each
		// wheel turns 600 degrees about x per step.
		wheelBL.Rotate (rid.velocity.z * 1000 * Time.deltaTime,0,0);
		wheelBR.Rotate (rid.velocity.z * 1000 * Time.deltaTime,0,0);
		wheelNL.Rotate (rid.velocity.z * 1000 * Time.deltaTime,0,0);
		wheelNR.Rotate (rid.velocity.z * 1000 * Time.deltaTime,0,0);

		CheckSlope ();
		
		// When not changing lane, the car drives straight at speed with no sideways velocity and
		// eases back to zero yaw.
		if (!move) {
			rid.velocity = new Vector3 (0, rid.velocity.y, speed);
			Quaternion rotLeft = Quaternion.Euler(0, 0, 0);
			tr.rotation = Quaternion.Slerp(tr.rotation, rotLeft, Time.deltaTime * 5f);
			
			wheelNL.rotation = Quaternion.Slerp(tr.rotation, rotLeft, Time.deltaTime * 5f);
			wheelNR.rotation = Quaternion.Slerp(tr.rotation, rotLeft, Time.deltaTime * 5f);
		}
		else {
			MoveHorizontal();
		}
		
		// X is frozen while the car is not changing lane, so physics cannot push it out of its
		// lane.
		if (!move)
			rid.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX ;
		else
			rid.constraints = RigidbodyConstraints.FreezeRotation;
	}

	void MoveHorizontal() {
		// Passing either limit snaps the car back onto it, points it the other way and ends the
		// lane change.
		if (tr.position.x > x_gioihan_phai) {
			left = false;
			move = false;
			tr.position = new Vector3(x_gioihan_phai, tr.position.y, tr.position.z);
		}
		
		if (tr.position.x < x_gioihan_trai) {
			left = true;
			move = false ;///Doi trai phai
			tr.position = new Vector3(x_gioihan_trai, tr.position.y, tr.position.z);
		}
		
		
		// Heading toward the upper limit, the car yaws toward 5° and the front wheels toward −20°
		// while moving sideways at velocity_x.
		if (left) {
			if (tr.position.x < x_gioihan_phai) {
				Quaternion rotLeft = Quaternion.Euler(0, 5, 0);
				tr.rotation = Quaternion.Slerp(tr.rotation, rotLeft, Time.deltaTime * 5f);
				
				Quaternion rotLeftWheel = Quaternion.Euler(0, -20, 0);
				wheelNL.rotation = Quaternion.Slerp(tr.rotation, rotLeftWheel, Time.deltaTime * 5f);
				wheelNR.rotation = Quaternion.Slerp(tr.rotation, rotLeftWheel, Time.deltaTime * 5f);
				
				rid.velocity = new Vector3(velocity_x, rid.velocity.y, speed);
				
			}
			else
			{
				// Reaching the limit exactly ends the lane change, unless a slope was just seen,
				// in which case the car keeps moving and straightens.
				if (!checkSlope) {
					left = false;
					move = false;
					tr.position = new Vector3(x_gioihan_phai, tr.position.y, tr.position.z);}
				else{
					rid.velocity = new Vector3(velocity_x, rid.velocity.y, speed);
					Quaternion rotLeft = Quaternion.Euler(0, 0, 0);
					tr.rotation = Quaternion.Slerp(tr.rotation, rotLeft, Time.deltaTime * 5f);
				}
			}
		}
		else {
			if (tr.position.x > x_gioihan_trai) {
				
				Quaternion rotLeft = Quaternion.Euler(0, -5, 0);
				tr.rotation = Quaternion.Slerp(tr.rotation, rotLeft, Time.deltaTime * 5f);
				
				Quaternion rotLeftWheel = Quaternion.Euler(0, 20, 0);
				wheelNL.rotation = Quaternion.Slerp(tr.rotation, rotLeftWheel, Time.deltaTime * 5f);
				wheelNR.rotation = Quaternion.Slerp(tr.rotation, rotLeftWheel, Time.deltaTime * 5f);
				
				rid.velocity = new Vector3(-velocity_x, rid.velocity.y, speed);
				
			}
			else 
			{
				if (!checkSlope) {
					
					left = true;
					move = false;
					tr.position = new Vector3(x_gioihan_trai, tr.position.y, tr.position.z);
				}
				else{
					rid.velocity = new Vector3(-velocity_x, rid.velocity.y, speed);
					Quaternion rotLeft = Quaternion.Euler(0, 0, 0);
					tr.rotation = Quaternion.Slerp(tr.rotation, rotLeft, Time.deltaTime * 5f);
				}
			}
		}
	}
		void OnTriggerEnter(Collider hit){
			if( hit.gameObject.tag == "bullet") {
				Vector3 vitriHienTai = new Vector3(tr.position.x,tr.position.y,tr.position.z);
				Destroy(hit.gameObject);
				// Damage comes from the current weapon's entry in MotoState.damesung. With hp 75
				// and damage 30, hp goes to 45, then 15, then −15, so the third hit destroys the
				// car.
				hp = hp - MotoState.damesung[MotoState.state_hotWeapon-1];
				
				if(hp>0){
					GameObject newObject = Instantiate (hieuungno, vitriHienTai, tr.rotation) as GameObject;
					// Parenting the effect makes it follow the moving car.
					newObject.transform.parent = this.tr;
				}
				else{				
					Instantiate(explosion,vitriHienTai, tr.rotation);
					bikeControl.oto_no();
					coininfo.AddHit ();
					
					Destroy (this.gameObject);
				}
			}
		}
		
	void CheckSlope(){
		
		RaycastHit hit;
		
		// The ray looks 100 units ahead from centerCheck. A "slope" hit forces a lane change, but
		// the direction flips only the first time, while checkSlope is false.
		if (Physics.Raycast (centerCheck.position, tr.forward, out hit, 100f)) {
			if(hit.collider.gameObject.tag == "slope"){
				move = true;
				if(!checkSlope){
					timeToThink = 0.2f;
					if(left) left = false;
					else left = true;
					checkSlope = true;
				}
			}
		}
		else{
			
			
			// The 0.2 s countdown runs only while the ray hits nothing. When it reaches zero,
			// checkSlope clears so a later slope can flip the direction again.
			if(timeToThink >0){
				timeToThink -= Time.deltaTime;
				if(timeToThink <=0){ 
					timeToThink = 0;
					checkSlope = false;
				}
			}
		}
		
	}

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "slope" && collision.gameObject.collider)
		{
			// After the first contact the car no longer collides with that slope, so it passes
			// through.
			Physics.IgnoreCollision(collision.gameObject.collider, this.collider);
		}
	}
	
	public void Reset () {
		// The car is destroyed if it is less than 50 units ahead of the bike. A car at z 120 with
		// the bike at z 80 gives 70 < 80, so it is removed.
		if (tr.position.z - 50f < bikeControl.transform.position.z)
			Destroy(this.gameObject);
	}
	
}
