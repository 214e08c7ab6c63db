/*
 * Runs one reusable crab as a state machine. ReStart accepts it only while it is available, walks
 * it from the respawn point toward its CrabPoint, waits, then jumps it onto the point with a
 * growing and shrinking scale and leaves it on guard. OnTouchDown counts hits, and the last hit
 * kills it. DieCrabDie then frees the point, hides the crab and keeps asking CrabManager to
 * release it, after which ReStart accepts the crab again.
 */
using UnityEngine;
using System.Collections;

public class Crab : MonoBehaviour {

	enum CrabStatus{
		intro,
		moving,
		jumping,
		onGuard,
		dead,
		available
	};
		
	AnimatedSprite animSprite;
	CrabManager crabMgr;
	Vector3 startPos, targetPosWalk, targetPosJump, curPos, jumpPos;
	float distanceSinceJump, curTime, curTimeWaiting, timeSinceJump;
	
	bool deadCrab = false;
	
	public AudioClip sndIntro;
	public AudioClip sndIntro2;
	public AudioClip sndJump;
	public AudioClip sndOnGuard;
	public AudioClip sndDead;
	public AudioClip sndDropShell;
	
	int hitCount = 0;
	private Vector3 originalScale;
	private float velIni;
	public bool isDoubleTap = false;
	bool waitingToJump;
	CrabPoint myCrabPoint;
	CrabStatus curStatus;
	
	/// <summary>
	/// The walk covers minPosToAttack units from startPos along the line to the jump target.
	/// </summary>
	float maxTimeWaitingToJump = 1.0f, minPosToAttack = 80;
	int hitsToDie = 1;
	string curAnimName = "";
	float controlSizeFactor = 0.03f;
	
	float moveTimeWalk = 3.0f, moveTimeJump = 2.0f;
	
	public float gravityVal = 300.0f;

	// Use this for initialization
	void Start () {
		curStatus = CrabStatus.available;
		animSprite = (AnimatedSprite) GetComponent(typeof(AnimatedSprite));
		crabMgr = (CrabManager)FindObjectOfType(typeof(CrabManager));
		originalScale = this.transform.localScale;
	}
	
	public void DeleteCrab () {
		Destroy(this.gameObject, 3);
	}
	
	public bool ReStart (Vector3 respawnPoint, CrabPoint crabP, bool isDoubleTapCrab, float timeToWaitBeforeJump, float jumpTime) {
		
		// Refuses and changes nothing unless the crab is available; double-tap crabs need two
		// hits.
		if(curStatus != CrabStatus.available) {
			return false;
		}
		
		isDoubleTap = isDoubleTapCrab;
		if(isDoubleTapCrab) {
			hitsToDie = 2;
		} else {
			hitsToDie = 1;
		}
		
		moveTimeJump = jumpTime;
		maxTimeWaitingToJump = timeToWaitBeforeJump;
		
		deadCrab = false;
		curStatus = CrabStatus.intro;
		waitingToJump = false;
		curTimeWaiting = 0;
		curTime = 0;
		myCrabPoint = crabP;
		
		hitCount = 0;
		this.transform.localScale = originalScale;
		
		startPos = respawnPoint;
		targetPosJump = crabP.transform.position;
		// Offsets the landing spot by half the crab's restored scale: right in x and down in y.
		targetPosJump.x += (this.transform.localScale.x * 0.5f);
		targetPosJump.y -= (this.transform.localScale.y * 0.5f);
		
		targetPosWalk = targetPosJump - startPos;
		targetPosWalk.Normalize();
		
		// Example: a start of (0,0,0) and a target of (300,400,0) give direction (0.6,0.8) and a
		// walk end at (48,64,0).
		targetPosWalk = startPos + (targetPosWalk * minPosToAttack);
		
		this.transform.position = startPos;
		this.gameObject.collider.enabled = true;
		curStatus = CrabStatus.moving;
		
		// With velIni = moveTimeJump * gravityVal / 2, the scale bump is 1 at both ends of the
		// jump and peaks halfway at 300/8 + 1 = 38.5, whatever the jump time.
		gravityVal = 300 / (moveTimeJump * moveTimeJump);
		
		
		if(isDoubleTap) {
			animSprite.Play("c2walk");
			curAnimName = "c2walk";
		} else {
			animSprite.Play("c1walk");
			curAnimName = "c1walk";
		}
		if (isDoubleTapCrab) {
			PlaySound(sndIntro2);
		} else {
			PlaySound(sndIntro);
		}
		
		return true;
	}
	
	void OnTouchDown () {
		if((GameManager.current.state != GameState.Paused) && !deadCrab) {
		
			hitCount = Mathf.Min(hitCount+1, hitsToDie);
			
			if(hitCount == hitsToDie) {
		
				if(isDoubleTap) {
					animSprite.Play("c2hit2");
				} else {
					animSprite.Play("c1hit");
				}
				
				deadCrab = true;
				curStatus = CrabStatus.dead;
				
				PlaySound(sndDead);
				crabMgr.PlayRandomSound(true);
				
				StartCoroutine("DieCrabDie");
			} else {
			
				// A non-lethal hit can only happen when hitsToDie is 2. The angry loop for the
				// current state is queued, and RefreshAnimation plays it after 0.25 s unless the
				// crab has died in the meantime.
				animSprite.Play("c2hit1");			
				if (curStatus == CrabStatus.moving) {
					curAnimName = "cMadWalk";
				}			
				if (curStatus == CrabStatus.jumping) {
					curAnimName = "cMadJump";
				}
				if (curStatus == CrabStatus.onGuard) {
					curAnimName = "c2mad";
				}								
				crabMgr.ShowLoseShellFeedback(this.transform.position);
				PlaySound(sndDropShell);
				
				StartCoroutine("RefreshAnimation");
				
			}
		}
	}
	
	IEnumerator RefreshAnimation () {
		
		yield return new WaitForSeconds(0.25f);
		
		if(!deadCrab) {
			animSprite.Play(curAnimName);
		}
	}
	
	IEnumerator DieCrabDie () {
		// Frees the point at once; after short delays the collider is switched off and the crab is
		// parked at z 100.
		myCrabPoint.isOccupied = false;
		
		yield return new WaitForSeconds(0.05f);
		
		PlayGameServices.incrementAchievement("ACHIEVEMENT_ID_1", 1);
		PlayGameServices.incrementAchievement("ACHIEVEMENT_ID_2", 1);
		
		this.gameObject.collider.enabled = false;
		
		yield return new WaitForSeconds(0.05f);
		
		this.transform.position = new Vector3(0, 0, 100);
		
		yield return new WaitForSeconds(1f);
		
		// Retries every 0.1 s until CrabManager accepts the release; until then ReStart refuses
		// this crab.
		while(!crabMgr.ReleaseCrab(this, myCrabPoint)) {
			yield return new WaitForSeconds(0.1f);
		}
		
		curStatus = CrabStatus.available;
	}
	
	void Update () {
		// Dead crabs are driven by DieCrabDie, and available ones wait for ReStart.
		if(deadCrab || curStatus == CrabStatus.available) {
			return;
		}
		
		if(curStatus == CrabStatus.moving) {
			if(!waitingToJump) {
				curTime += Time.deltaTime;
				// Vector3.Lerp clamps its factor to 1, so the crab holds at targetPosWalk once
				// curTime passes moveTimeWalk.
				curPos = Vector3.Lerp(startPos, targetPosWalk , curTime / moveTimeWalk);
				transform.position = curPos;
			} else {
				curTimeWaiting += Time.deltaTime;
				
				if(curTimeWaiting >= maxTimeWaitingToJump) {
					velIni = moveTimeJump * gravityVal / 2;
					
					curTime = 0;
					
					// The jump restarts the timer and begins from wherever the walk stopped.
					startPos = transform.position;
					curStatus = CrabStatus.jumping;
					
					if(isDoubleTap) {
						
						if(hitCount == 0) {
							animSprite.Play("c2jump");
							curAnimName = "c2jump";
						} else {
							animSprite.Play("cMadJump");
							curAnimName = "cMadJump";
						}
						
					} else {
						animSprite.Play("c1jump");
						curAnimName = "c1jump";
					}
					
					PlaySound(sndJump);
					
				}
			}
			
			if(curTime >= moveTimeWalk && !waitingToJump) {
                waitingToJump = true;
            }
		}
		
		if(curStatus == CrabStatus.jumping) {
			curTime += Time.deltaTime;
			curPos = Vector3.Lerp(startPos, targetPosJump, curTime / moveTimeJump);
			// Added to originalScale on x and y only; z stays 1 from Vector3.one.
			float auxSize = ((velIni * curTime) - (gravityVal * curTime * curTime / 2)) + 1;
			
			Vector3 auxVector = Vector3.one;
			auxVector.x = originalScale.x + auxSize;
			auxVector.y = originalScale.y + auxSize;
			
			transform.localScale = auxVector;
			transform.position = curPos;
			
			if(curTime >= moveTimeJump) {
				
				// Snaps to the exact target and scale, because the last frame's curTime usually
				// overshoots moveTimeJump.
				transform.position = targetPosJump;
				transform.localScale = originalScale;
				
				curStatus = CrabStatus.onGuard;
				if(isDoubleTap) {
					
					if(hitCount == 0) {
						animSprite.Play("c2idle");
						curAnimName = "c2idle";
					} else {
						animSprite.Play("c2mad");
						curAnimName = "c2mad";
					}
					
				} else {
					animSprite.Play("c1idle");
					curAnimName = "c1idle";
				}
				
				myCrabPoint.isOccupied = true;
				PlaySound(sndOnGuard);
			}
		}

	}
	
	void OnGUI() {
	}
	
	void PlaySound (AudioClip sndClip) {
        
		// Nothing plays for a null clip or when sound effects are off; clips play at the main
		// camera's position at volume 5.
		if (sndClip && GameSettings.IsSoundFX) {
            AudioSource.PlayClipAtPoint(sndClip, Camera.main.transform.position, 5f);
        }
    }
}
