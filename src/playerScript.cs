/*
 * Turns a left click into a movement mode, then carries that mode out frame by frame. Update reads
 * a click only while mode is zero or less. It casts a ray straight down from the click and another
 * straight down from the player, and the tags of what they hit (Floor, Branch, Enemy, Canvas)
 * choose a mode and a target in mouseWorld. movingAgent then walks, jumps or teleports to that
 * target and puts mode back to 0 when done, which reopens click handling. cameraMovement shifts
 * the camera whenever the surface under the player changes, and spawnBlackMuamba spawns the
 * blackMuamba prefab at most once per click.
 */
using UnityEngine;

public class playerScript : MonoBehaviour {
	public float moveSpeed = 2.5f;
	public bool facing 		= true;
	public bool isHidden;
	public float camTranslate = 4f;
	
	public float dist;
	/// <summary>
	/// Movement state read by movingAgent. Update sets 1 to walk (striking when an Enemy is near),
	/// 2, 3, 5 and 6 for the kinds of jump, and 10 to walk along the same branch; 0 means idle and
	/// ready for the next click.
	/// </summary>
	public int mode;
	private bool attack;
	private Animator anime;
	private bool grounded = true;
	
	private Vector3 mouseWorld;
	private Vector2 groundHit;
	/// <summary>
	/// Gate for spawnBlackMuamba: set true on every click and false after the first spawn, so one click
	/// spawns at most one prefab.
	/// </summary>
	private bool batchcheck = true;
	public GameObject blackMuamba;
	public GameObject cam;
	
	
	/// <summary>
	/// Holds "Ground" or "Air" for cameraMovement. Both start at "Ground", so a player who starts
	/// on a floor causes no camera shift on the first frame.
	/// </summary>
	private string lastState;
	private string presentState;
	void Start () {
		anime = gameObject.GetComponent<Animator>();
		lastState = "Ground";
		presentState = "Ground";
	}

	void Update () {

		if(Input.GetMouseButton(0) && mode <= 0){	//if clicked and player is moving already, ignore.

			batchcheck = true;		//switch back on for the BlackMuamba
			// Resets the animator to idle state 4 before a new action is chosen, so the previous
			// animation does not carry over.
			anime.SetInteger("state", 4);
			anime.CrossFade("idle", 0);
			mouseWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Putting z at 0 places the click on the sprite plane instead of at the camera's
			// depth.
			mouseWorld.z = 0;
			// The ray straight down from the click finds the surface under the cursor. A click with
			// nothing under it, or a hit on a Canvas-tagged collider (a UI click), is ignored.
			RaycastHit2D buffer = Physics2D.Raycast(mouseWorld, -Vector2.up);
			if(buffer.collider == null || buffer.collider.tag == "Canvas"){
				return;
			}

			// The code uses the second hit, index 1, as the surface the player stands on; the
			// camera check below indexes its ray the same way.
			RaycastHit2D[] groundingray = Physics2D.RaycastAll(transform.position, -transform.up);
			facingFunction();
			
			
			/* -----------------------
			 * 		Floor
			 * ---------------------- */
			if(groundingray[1].collider.tag == "Floor"){
				// The target sits one unit above the hit so the player stands on the surface, not
				// inside it; for example, a floor hit at y=-3 gives a target at y=-2.
				mouseWorld = new Vector3 (buffer.point.x,buffer.point.y+1,0);
				/*---------------------------------------------
				 * NINJA ON THE ground :: where is the mouse?
				 *---------------------------------------------*/
				if(buffer.collider.tag == "Floor" || buffer.collider.tag == "Enemy"){
					mode=1;
				}
				/*---------------------------------------------
				 * NINJA ON THE ground :: mouse in the air?
				 *---------------------------------------------*/
				else if(buffer.collider.tag == "Branch" || buffer.collider.tag == "Enemy"){
					// mode is zero or less at this point, so a branch within 5 units gives mode 2
					// when mode is 0 and mode 6 when it is negative.
					dist = Vector2.Distance (buffer.point,transform.position);
					
					if(dist < 5){
						spawnBlackMuamba();
						if(mode == 0){
								mode = 2;
						}
						else{
							mode=6;
						}
					}

					else{
						// Past 5 units only height is compared. For example, a branch 8 units away
						// but 3 units higher gives mode 3: walk toward it, then jump once within 5
						// units.
						dist = buffer.point.y - transform.position.y;
						if(dist < 5){
							mode = 3;
						}
					}
				}
			}
			
			/* -----------------------
			* 		Branch
			* ---------------------- */
			else if(groundingray[1].collider.tag == "Branch"){
				
				/*---------------------------------------------
				 * NINJA IN AIR :: Mouse on the landed floor?
				 *---------------------------------------------*/
				if(buffer.collider.tag == "Floor" || buffer.collider.tag == "Enemy"){
					mouseWorld = new Vector3 (buffer.point.x,buffer.point.y+1,0);
					
					dist = Vector2.Distance (mouseWorld,transform.position);
					
					// From the floor target, an upward ray finds out which branch, if any, lies
					// above the clicked point.
					RaycastHit2D[] detector = Physics2D.RaycastAll(mouseWorld,Vector2.up);
					
					
					if(detector.Length>0){
						// Copies the last Branch hit into slot 0 so the check below compares a
						// branch when there is one; with no Branch, slot 0 keeps the nearest hit
						// of any tag.
						for(int i=0; i<detector.Length; i++){
							if(detector[i].collider.tag == "Branch"){
								detector[0] = detector[i];
							}
						}
						
						// Equal transform positions count as the same branch, so a floor point
						// right under the current branch means a straight drop in mode 5.
						if(detector[0].collider.gameObject.transform.position == groundingray[1].collider.gameObject.transform.position){
							spawnBlackMuamba();
							mode = 5;
						}
						else{
							RaycastHit2D[] temp = Physics2D.RaycastAll(transform.position, -transform.up);
							// collision stays at 10 when no Floor lies below, so mode 1 starts
							// only if the floor is less than 10 units under the branch. For
							// example, a branch hit at y=4 and a floor hit at y=-3 give groundHit
							// y=-2 and a distance of 6.
							float collision = 10;
							
							for(int i=0; i<temp.Length; i++){
								if(temp[i].collider.tag == "Floor"){
									groundHit = new Vector2(temp[i].point.x, temp[i].point.y+1);
									collision = Vector2.Distance(groundHit, groundingray[1].point);
								}
							}
							
							if(collision<10){
								spawnBlackMuamba();
								mode = 1;
							}
						}
					}
					else{
						// Nothing lies above the clicked point, so the same floor-distance test
						// decides whether to climb down.
						RaycastHit2D[] temp = Physics2D.RaycastAll(transform.position, -transform.up);
						float collision = 10;
						
						for(int i=0; i<temp.Length; i++){
							if(temp[i].collider.tag == "Floor"){
								groundHit = new Vector2(temp[i].point.x, temp[i].point.y+1);
								collision = Vector2.Distance(groundHit, groundingray[1].point);
							}
						}
						
						if(collision<10){
							spawnBlackMuamba();
							mode = 1;
						}
					}
				}
				
				/*---------------------------------------------
				 * NINJA IN AIR :: Mouse is on a branch
				 *---------------------------------------------*/
				else if(buffer.collider.tag == "Branch" || buffer.collider.tag == "Enemy"){
					//check if same branch
					if(buffer.collider.gameObject.transform.position == groundingray[1].collider.gameObject.transform.position){
						//finately its the same branch
						mouseWorld = new Vector3 (buffer.point.x,buffer.point.y+1,0);
						// A click on the branch the player already stands on is a plain walk along
						// it, with no jump and no spawn.
						mode = 10;
					}
					
					//another branch
					else{
						//distance between hit and player
						dist = Vector2.Distance(buffer.point, transform.position);
						
						//if branch are within 5 humanity unit distance
						if(dist < 5){
							spawnBlackMuamba();
							mouseWorld = new Vector3 (buffer.point.x,buffer.point.y+1,0);
							mode = 2;
						}
						else{
							//check 360 degrees if the target branch is within range of 5
							
							//save the branch position in a vector2
							//360 degrees ray over the player then loop through every direction
							//and save each on a vector2 then finally
							//if one of the ray is a branch then we check if said (branch) is equal to the value we saved
							//if equal, perform transportation... otherwise dont
							int degree = 1;
							// Drops a ray from each of 360 points on a circle of radius 5 around
							// the player. If any ray lands on the clicked object, the player jumps
							// there in mode 2; if none does, the click changes nothing.
							Vector2 temp;
							
							while(degree < 361){
								temp.x = transform.position.x + 5 * Mathf.Cos(degree * Mathf.Deg2Rad);
								temp.y = transform.position.y + 5 * Mathf.Sin(degree * Mathf.Deg2Rad);
								
								RaycastHit2D refinedbranch = Physics2D.Raycast(temp, -Vector2.up);
								// RaycastHit2D converts to true only when the ray hit a collider.
								if(refinedbranch == true){
									if(refinedbranch.transform.position == buffer.transform.position){
										dist = Vector2.Distance(buffer.point, mouseWorld);
										spawnBlackMuamba();
										mouseWorld = new Vector3 (buffer.point.x,buffer.point.y+1,0);
										mode = 2;
									}
								}
								degree++;	
							}
						}
					}
				}
			}
		}
		
		// Runs every frame, click or not, so the camera follows any change of surface, including
		// those made by the modes below.
		RaycastHit2D[] underPlayer = Physics2D.RaycastAll(transform.position, -transform.up);
		
		cameraMovement(underPlayer[1]);
		movingAgent();
		
	}

	
	/// <summary>
	/// Advances the current mode by one frame. Each case ends by setting mode to 0, or to 1 for the
	/// landings in modes 8 and 9, and only then does Update accept a new click.
	/// </summary>
	void movingAgent(){
		if(mode == 0){
			//nothing happens
		}
		/*---------------------------------------------
		 * ON THE GROUND PROPERLY -> TRYING TO REACH 
		 * ON ANOTHER FLOOR
		 *---------------------------------------------*/
		else if (mode == 1){
			
			Collider2D[] hitguards = Physics2D.OverlapCircleAll(transform.position,2);
			
			// attack latches. The loop stops at the first Enemy within radius 2, and once attack
			// is true it stays true until the player arrives, even if the enemy leaves the circle.
			for(int i=0; attack==false && i<hitguards.Length; i++){
				if(hitguards[i].tag == "Enemy"){
					attack = true;
				}
				else{
					attack = false;
				}
			}
			
			if(attack){
				
				anime.SetInteger("state", 3);
				
				transform.position = Vector3.MoveTowards(transform.position, mouseWorld, moveSpeed * Time.deltaTime);
				// Arrival is judged on x alone, within 0.3 units: with a target at x=5, stopping
				// at x=4.75 counts as arrived whatever y is.
				if(transform.position.x > mouseWorld.x-0.3f){
					if(transform.position.x < mouseWorld.x+.3){
						attack = false;
						anime.SetInteger("state", 4);
						mode=0;
					}
				}
			}
			
			else{
				anime.SetInteger("state", 1);
				transform.position = Vector3.MoveTowards(transform.position, mouseWorld, moveSpeed * Time.deltaTime);
				if(transform.position.x > mouseWorld.x-0.3f){
					if(transform.position.x < mouseWorld.x+.3){
						anime.SetInteger("state", 4);
						mode=0;
					}
				}
			}
		}
		/*---------------------------------------------
		 * ON THE SAME BRANCH JUMP!
		 *---------------------------------------------*/
		else if(mode == 2){
			anime.SetInteger("state", 8);
			// The teleport waits until the animator is in a transition or in "jumping", so the
			// move happens during the jump animation and not on the frame state 8 was set.
			if( anime.IsInTransition(0) || anime.GetCurrentAnimatorStateInfo(0).IsName("jumping")){
				if(facing){
					transform.rotation = Quaternion.Euler(0f,0f,0f);
				}
				else{
					transform.rotation = Quaternion.Euler(0f,180f,0f);
				}
				transform.position = mouseWorld;
				
				anime.SetInteger("state", 10);
				mode = 0; //STOP any processing //has to be last in this process part!
			}
		}
		
		/*---------------------------------------------
		 * ON THE GROUND PROPERLY P2
		 * death from a distance!
		 *---------------------------------------------*/
		else if(mode == 3){
			//if distance is < 5 then jump else walk towards it :)
			dist = Vector2.Distance(mouseWorld, transform.position);
			// Walks while more than 5 units away, then spawns the prefab once through batchcheck
			// and jumps as mode 2 does.
			if(dist > 5){
				anime.SetInteger("state", 1);
				transform.position = Vector3.MoveTowards(transform.position, mouseWorld, moveSpeed * Time.deltaTime);
			}
			else{
				anime.SetInteger("state", 2);
				
				if(batchcheck){
					Instantiate(blackMuamba, new Vector3(transform.position.x,transform.position.y-2,transform.position.z), transform.rotation);
					batchcheck = false;
				}
				
				
				if( anime.IsInTransition(0) || anime.GetCurrentAnimatorStateInfo(0).IsName("jumping")){
					transform.position = mouseWorld;
					if(facing){
						transform.rotation = Quaternion.Euler(0f,0f,0f);
					}
					else{
						transform.rotation = Quaternion.Euler(0f,180f,0f);
					}
					anime.SetInteger("state", 10);
					mode=0;
					batchcheck = false;
				}
			}
		}
		
		/*---------------------------------------------
		 * JUMP ONTO ANOTHER TREE (IN THE AIR)
		 *---------------------------------------------*/
		else if(mode == 5){
			anime.SetInteger("state", 8);
			if( anime.IsInTransition(0) || anime.GetCurrentAnimatorStateInfo(0).IsName("jumping")){
				transform.position = mouseWorld;
				anime.SetInteger("state", 10);
				mode = 0; //STOP any processing //has to be last in this process part!
			}
		}
		
		/*---------------------------------------------
		 * ON THE GROUND PROPERLY P2
		 * death from a distance!
		 *---------------------------------------------*/
		else if(mode == 6){

			anime.SetInteger("state", 2);
			if( anime.IsInTransition(0) || anime.GetCurrentAnimatorStateInfo(0).IsName("jumping")){
				transform.position = mouseWorld;
				anime.SetInteger("state", 10);
				mode=0;
			}
		}
		
		/*---------------------------------------------
		 * ON THE GROUND PROPERLY P2
		 * death by falling!!!!
		 *---------------------------------------------*/
		else if(mode == 7){//mode 7 does not exist
			RaycastHit2D low = Physics2D.Raycast(new Vector2(transform.position.x-1,transform.position.y), -Vector2.up);
			RaycastHit2D high = Physics2D.Raycast(new Vector2(transform.position.x+1,transform.position.y), -Vector2.up);
			anime.SetInteger("state", 1);
			if(low.collider.tag == "Branch" && high.collider.tag == "Branch"){
				transform.position = Vector3.MoveTowards(transform.position, mouseWorld, moveSpeed * Time.deltaTime);
			}
			else{
				mode=6;
			}
		}
		
		/*---------------------------------------------
		 * AIR: MODE 8
		 * NINJA IN THE AIR DUE TO NO FLOOR!
		 *---------------------------------------------*/
		else if(mode == 8){
			// Height of the player above the target surface, which is mouseWorld.y minus its
			// one-unit offset. Under 4 units the player lands on the target height and walks there
			// in mode 1; otherwise the action is dropped.
			dist	=	transform.position.y - (mouseWorld.y-1);
			if(dist < 4){
				anime.SetInteger("state", 8);
				
				if(  anime.IsInTransition(0) || anime.GetCurrentAnimatorStateInfo(0).IsName("jumping")){
					transform.position = new Vector3(transform.position.x, mouseWorld.y);
					anime.SetInteger("state", 10);
					mode=1;
				}
			}
			else{
				mode = 0;
			}
		}
		/*---------------------------------------------
		 * GROUND AT CERTAIN HEIGHT
		 *---------------------------------------------*/
		else if(mode == 9){
			anime.SetInteger("state", 8);
			if(  anime.IsInTransition(0) || anime.GetCurrentAnimatorStateInfo(0).IsName("jumping")){
				// Lands on groundHit, the last floor point found under a branch, then walks on in
				// mode 1.
				transform.position = groundHit;
				anime.SetInteger("state", 10);
				mode=1;
			}
		}
		
		/*---------------------------------------------
		 * MOVE ON THE SAME SURFACE
		 *---------------------------------------------*/
		else if(mode == 10){
			anime.SetInteger("state", 1);
			transform.position = Vector3.MoveTowards(transform.position, mouseWorld, moveSpeed * Time.deltaTime);
			// As in mode 1, the walk ends once x is within 0.3 units of the target.
			if(transform.position.x > mouseWorld.x-0.3f){
				if(transform.position.x < mouseWorld.x+.3){
					anime.SetInteger("state", 4);
					mode=0;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Faces the click by rotating 180 degrees about y. Each loop runs at most once because its
	/// body flips the condition, and a click at the same x keeps the current facing.
	/// </summary>
	void facingFunction(){
		if(mouseWorld.x > transform.position.x){
			while(!facing){
				facing = true;
				transform.rotation = Quaternion.Euler(0f,0f,0f);
			}
		}
		else if(mouseWorld.x < transform.position.x){
			while(facing){
				facing = false;
				transform.rotation = Quaternion.Euler(0f,180f,0f);
			}
		}
	}
	
	/// <summary>
	/// Moves the camera up by camTranslate on landing on a Floor and down on reaching a Branch,
	/// once per change. Any other tag keeps the previous state, so the camera does not move.
	/// </summary>
	void cameraMovement(RaycastHit2D state){
		if(state.collider.tag == "Floor"){
			presentState = "Ground";
		}
		else if(state.collider.tag == "Branch"){
			presentState = "Air";
		}
		
		if(lastState!=presentState){
			if(presentState=="Ground"){
				cam.transform.Translate(0,camTranslate,0,Space.Self);
			}
			else{
				cam.transform.Translate(0,-camTranslate,0,Space.Self);
			}
		}
		
		lastState = presentState;
	}
	
	
	
	/// <summary>
	/// Spawns the prefab two units below the player, with the player's rotation, only while
	/// batchcheck is still true for this click.
	/// </summary>
	void spawnBlackMuamba(){
		if(batchcheck){
			Instantiate(blackMuamba, new Vector3(transform.position.x,transform.position.y-2,transform.position.z), transform.rotation);
			batchcheck = false;
		}
	}
}
