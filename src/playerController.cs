/*
 * Drives the player's aiming arms and shooting. Start subscribes to OnReady (the arm-raising
 * coroutine), OnFire (which enables shooting) and OnEnemyDie (which disables it), and caches the
 * centerControllEnemy on the same object plus the stored sound setting. Update fires a bullet
 * toward each left-click point while shooting is enabled, HP is positive and fewer than six shots
 * are taken, posting OnBullet with the shot index.
 */
using UnityEngine;
using Observer;

public class playerController : MonoBehaviour {
    public Transform rightHand;
    public Transform hand;
    public Transform leftHand;
    public GameObject bullet;
    public Transform pointFire;

    private bool _fight;
    /// <summary>
    /// Shots fired so far; nothing in this class resets it, so firing stops for good after six.
    /// </summary>
    private int _countShot = 0;
    private centerControllEnemy center;
    /// <summary>
    /// Read once in Start; 0 plays sounds, any other value keeps them silent.
    /// </summary>
    private int sound;
    public AudioClip audiFire;
    /// <summary>
    /// Guards ready so the arm-raising animation runs only on the first OnReady.
    /// </summary>
    private bool _isReady;
	// Use this for initialization
	void Start () {
        this.RegisterListener(EventID.OnReady, (sender, param) => ChayGame());
        this.RegisterListener(EventID.OnFire, (sender, param) => Chien());
        this.RegisterListener(EventID.OnEnemyDie, (sender, param) => endGame());
        center = GetComponent<centerControllEnemy>();
        sound = PlayerPrefs.GetInt("sound");
        
	}

    void OnEnable()
    {
        // Layer 8 goes on the root and, in the loop, on every object in the hierarchy that holds a
        // Collider2D.
        gameObject.layer = 8;
        var colliders = gameObject.GetComponentsInChildren<Collider2D>();
        foreach (var collider in colliders)
        {
            collider.gameObject.layer = 8;
        }
    }
	// Update is called once per frame
    void Update()
    {
        // Needs OnFire to have arrived, center.myHP above 0, and shot indices 0 through 5, so at
        // most six bullets.
        if(Input.GetMouseButtonDown(0) && _fight && center.myHP > 0 && _countShot < 6)
        {
            hand.localEulerAngles = new Vector3(0, 0, -20);
            leftHand.localEulerAngles = new Vector3(0, 0, 250);
            Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Flattening z keeps the aim direction in the 2D plane.
            target.z = 0;
            Vector3 targetDir = target - rightHand.position;
            // Aims the arm's x axis at the click; the bullet's y axis gets the same direction
            // below.
            rightHand.right = targetDir;
            GameObject bl =(GameObject) Instantiate(bullet,pointFire.position, Quaternion.identity);
            bl.transform.up = targetDir;
            // Posts before incrementing, so the first shot sends 0 and the sixth sends 5.
            this.PostEvent(EventID.OnBullet,_countShot);
            _countShot ++;
            if(sound == 0)
            {
                AudioSource.PlayClipAtPoint(audiFire, new Vector3(0, 0, -10));
            }
        }
    }
    void ChayGame()
    {
        StartCoroutine(ready());
    }

    System.Collections.IEnumerator ready()
    {
        if (!_isReady)
        {
            _isReady = true;
            hand.localEulerAngles = Vector3.zero;
            // Both arm tweens take half a second while the loop below rotates the hand.
            iTween.RotateTo(rightHand.gameObject,iTween.Hash("z", 220f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(leftHand.gameObject, iTween.Hash("z", 275f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // Starts from 0 and adds 2 degrees per frame, stopping at 66 after 33 frames.
            while (hand.localEulerAngles.z < 65)
            {
                hand.localEulerAngles = new Vector3(0, 0, hand.localEulerAngles.z + 2);
                yield return null;
            }
        }
    }
    void Chien()
    {
        _fight = true;
    }

    void endGame()
    {
        _fight = false;
    }

    /// <summary>
    /// Same sound rule as Update: plays at z = -10 only when the setting is 0.
    /// </summary>
    void playSound(AudioClip audi)
    {
        if(sound == 0)
        {
            AudioSource.PlayClipAtPoint(audi, new Vector3(0, 0, -10));
        }
    }
}
