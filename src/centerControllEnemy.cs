using UnityEngine;
using Observer;

public class centerControllEnemy : MonoBehaviour {

	private Animator _myAnim;
	private bool _atLeg;
	private bool _atBody;
	private pos _atPos;
	private float _myHP;
	private bool _fight;
	private int _countFire;
	private int _stt;
	public Animator myAnim {
		get {
			return _myAnim;
		}
		set {
			_myAnim = value;
		}
	}
	public bool atLeg {
		get {
			return _atLeg;
		}
		set {
			_atLeg = value;
		}
	}
	public bool atBody {
		get {
			return _atBody;
		}
		set {
			_atBody = value;
		}
	}
	public pos atPos {
		get {
			return _atPos;
		}
		set {
			_atPos = value;
		}
	}
	public float myHP {
		get {
			return _myHP;
		}
		set {
			_myHP = value;
		}
	}

	// Use this for initialization
	void Start () {
		_myAnim = GetComponent<Animator> ();
		_atPos = pos.none;
		_myHP = 100;
	}

	public void receDame(float dame){
		// Hits after death are ignored, so the die animation and death event happen once.
		if (_myHP <= 0f) return;
		_stt++;
		_myHP -= dame;
		// With atPos none, HP still drops but no animation plays and no death event fires.
		switch (_atPos) {
		case pos.atLeg:
			// Each early leg hit adds 3 to _stt, so change is set to 2 then 5; from the third hit
			// HitNamSap plays, and DieNamSap once HP is gone.
			if(_stt > 5 || _myHP <= 0){
				if(_myHP > 0){
					_myAnim.Play("HitNamSap");
				} else {
					_myAnim.Play("DieNamSap");
					pushEvent();
				}
			} else {
				_stt++;
				_myAnim.SetInteger("change",_stt);
				_stt++;
			}
			break;
		case pos.atBody:
			// Body hits set change to 1 and 2; from the third hit HitNamNgua plays; DieNamNgua once HP is gone.
			if(_stt > 2 || _myHP <= 0f){
				if(_myHP > 0f){
					_myAnim.Play("HitNamNgua");
				} else {
					_myAnim.Play("DieNamNgua");
					pushEvent();
				}
			} else {
				_myAnim.SetInteger ("change", _stt);
			}
			break;
		}
	}

	void pushEvent(){
		// Layer 11 is the enemy and 8 the player; any other layer posts nothing.
		if (gameObject.layer == 11) {
			this.PostEvent(EventID.OnEnemyDie );
		} else if (gameObject.layer == 8){
			this.PostEvent(EventID.OnPlayerDie);
		}
	}
}
