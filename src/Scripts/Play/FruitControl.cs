/*
 * Drives one sliceable object. Start randomizes its spin direction, force and torque, resolves its
 * mode name, resets global gravity and makes its colliders solid. BeCut spawns two halves pushed
 * apart along the swipe, an optional particle effect, and a coloured splat under the canvas.
 * Update tracks the screen position each frame and spins the object. Once the object has been seen
 * above -10 screen y and then falls below -14, Update removes it from the shared FruitBeCreateList
 * by UniqueID and destroys it. If it was never cut, Update also reports it as lost.
 */
using System;
using UnityEngine;
using Assets.Scripts.Helpers;
using Assets.Scripts.Pause;

public class FruitControl:PauseObject
{
    private Vector3 _screen;
    private float _rotDir = 12;   
    public bool FirstBeCut = true;
    public bool Is_DefBomb;
    private bool _isBeDead;
    public GameObject leftOBJ;
    public GameObject rightOBJ;
    private GameObject wuZiOBJ;
    public GameObject liziOBJ;
    bool _isLosted = true;

    public string ModeName;
    private Color wuZiColor = Color.white;
    private float force = 2300;
    private float torque = 10;
    private float speed = 2;
    public static float FruitScale = 1.35f;
    public Action<Vector3> DefBombAction;
    [HideInInspector]
    public bool IsBDCLZ;
    public bool FireTan;
    public string UniqueID;
    public float selfRoateSpeed=10;
    public bool usePauseTime;
    // Use this for initialization
    void Start()
    {
        // Each instance gets its own id, so the removal loop in Update deletes only this object's
        // list entry.
        UniqueID = Guid.NewGuid().ToString();
        // Picks the spin sign at random, so _rotDir ends up as 12 or -12.
        _rotDir = RandomHelper.GetBool() ? _rotDir : -_rotDir;
        force = RandomHelper.GetFloat(2800, 3800);
        torque = RandomHelper.GetFloat(200, 280);
        ModeName = GameHelper.Current.GetModeName(gameObject);
        // Any mode name containing the CHELIZI name, ignoring case, is normalized to exactly that
        // name, so dictionary lookups and the spin check in Update match it.
        if (ModeName.ToUpper().Contains(Config.CHELIZI.Name.ToUpper()))
        {
            ModeName = Config.CHELIZI.Name;
        }
        // Physics.gravity is global, so every fruit that starts overwrites it for the whole scene.
        Physics.gravity = GlobalContext.Current.FruitGravity;
        SphereCollider sphere = GetComponent<SphereCollider>();
        BoxCollider box = GetComponent<BoxCollider>();
        CapsuleCollider capsule = GetComponent<CapsuleCollider>();
        // Whichever of the three collider types are present become non-trigger so they collide
        // physically; absent ones are skipped.
        if (sphere != null)
        {
            sphere.isTrigger = false;
        }
        if (box != null)
        {
            box.isTrigger = false;
        }
        if (capsule != null)
        {
            capsule.isTrigger = false;
        }
    }

    public void ChangeGravity()
    {
        Physics.gravity = GlobalContext.Current.FruitGravity ;
    }

    public void BeCut(GameObject wuZiObj, Vector3 fingerDirection, GameObject DaoGuang = null)
    {
        // Clearing this stops Update from reporting the object as lost when it later falls off
        // screen.
        _isLosted = false;
        if (leftOBJ != null)
        {
            try
            {
                // A zero swipe would give the halves no push, so it defaults to the diagonal
                // (1,1,0).
                if (fingerDirection == Vector3.zero)
                {
                    fingerDirection = new Vector3(1, 1, 0);
                }
                // Force is re-rolled here, overriding Start's value. With direction (1,1,0), force
                // 4000 and speed 2, the applied force is (8000,8000,0).
                force = RandomHelper.GetInt(3800, 4500);
                GameObject oA = Instantiate(leftOBJ, transform.position, leftOBJ.transform.rotation) as GameObject;
                oA.rigidbody.AddForce(fingerDirection * force * speed); //刀砍力代相应向量
                oA.rigidbody.AddTorque(new Vector3(0, 0, torque)); //扭力
                oA.transform.rotation = gameObject.transform.rotation;
                oA.transform.localScale = new Vector3(4, 4, 4) * FruitScale;
                oA.transform.Rotate(new Vector3(_rotDir, _rotDir, _rotDir) * 50 * Time.deltaTime);

                GameObject oB = Instantiate(rightOBJ, transform.position, rightOBJ.transform.rotation) as GameObject;
                // The second half gets the negated force and torque, so the two halves fly apart.
                oB.rigidbody.AddForce(-fingerDirection * force * speed); //刀砍力代相应向量
                oB.rigidbody.AddTorque(new Vector3(0, 0, -torque)); //扭力
                oB.transform.Rotate(new Vector3(_rotDir, _rotDir, _rotDir) * 50 * Time.deltaTime);

                oB.transform.rotation = gameObject.transform.rotation;
                oB.transform.localScale = new Vector3(4, 4, 4) * FruitScale;
            }
            catch
            {
                // An exception while spawning halves is only logged with the two template names.
                print(" A :" + leftOBJ.name + "--B:" + rightOBJ.name);
            }
        }
        if (liziOBJ != null)
        {
            try
            {
                // The effect receives the swipe direction through DirForce; any failure here is
                // ignored.
                GameObject liziOB = (GameObject) Instantiate(liziOBJ, transform.position, new Quaternion(0, 0, 0, 0));
                LiZiNoPause lizi = liziOB.GetComponent<LiZiNoPause>();
                lizi.DirForce = fingerDirection;
            }
            catch
            {
            }
        }
        // A black WuZiColor marks modes that get no splat, and the mode must exist in allFruitDic.
        if ((wuZiObj != null && Config.allFruitDic.ContainsKey(ModeName) && Config.allFruitDic[ModeName].WuZiColor!=Color.black) )
        {
            wuZiColor = Config.allFruitDic[ModeName].WuZiColor;
            // The splat keeps the fruit's x and y but sits at a fixed depth of 69.
            Vector3 vv = new Vector3(transform.position.x, transform.position.y, 69);
            wuZiOBJ = Instantiate(wuZiObj, vv, new Quaternion(0, 0, 0, 0)) as GameObject;
            wuZiOBJ.GetComponent<WuZiControl>().SetColor(wuZiColor);
            wuZiOBJ.transform.SetParent(PlayerControl.Current.CanvasTansfrom);
            wuZiOBJ.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            if (DaoGuang != null)
            {
                double jia = Mathf.Atan(fingerDirection.y/fingerDirection.x);
                if (fingerDirection.x > 0)
                {
                    jia = Mathf.PI/2.0f - jia;
                }
                Instantiate(DaoGuang, transform.position, new Quaternion(0, 0, 0, 0));
            }
        }
    }

    void Update()
    {
        // Cached screen position, also read by IsInScreen.
        _screen = Camera.main.WorldToScreenPoint(transform.position);
        if (!ModeName.ToUpper().Contains(Config.CHELIZI.Name.ToUpper()))
        {
            // usePauseTime chooses PauseRealTime.deltaTime over Time.deltaTime for the spin step.
            transform.Rotate(new Vector3(_rotDir, _rotDir, _rotDir) * selfRoateSpeed * (usePauseTime?PauseRealTime.deltaTime:Time.deltaTime));
        }
        if (_isBeDead && _screen.y < -14)
        {
            // Iterating backwards keeps indexes valid when RemoveAt shifts later entries.
            for (int i = GlobalContext.Current.FruitBeCreateList.Count - 1; i >= 0; i--)
			{
                if (GlobalContext.Current.FruitBeCreateList[i] != null)
                {
                    FruitControl script = GlobalContext.Current.FruitBeCreateList[i].GetComponent<FruitControl>();
                    if (script != null && UniqueID.Equals(script.UniqueID))
                    {
                        GlobalContext.Current.FruitBeCreateList.RemoveAt(i);
                    }
                    else if (script != null)
                    {
                        // Each other live entry found resets global gravity back to FruitGravity.
                        this.ChangeGravity();
                    }
                }
			}
            // Destruction is delayed, so Update keeps running meanwhile; clearing _isLosted below
            // prevents a second lost report.
            Destroy(gameObject, 0.5f);
            // Reports a loss only for an uncut object in a weight-counting scene, not flagged
            // IsBDCLZ, whose mode has a dictionary entry.
            if (_isLosted && Config.CountWeightScreenList.Contains(GlobalContext.Current.CurrentSenceName) && !IsBDCLZ &&
                Config.allFruitDic.ContainsKey(ModeName))
            {
                PlayerControl.Current.OnLost(Config.allFruitDic[ModeName].SelfWeight, _screen);
                _isLosted = false;
            }
        }
        else if (_isBeDead == false && _screen.y > -10)
        {
            // Latches once the object has risen into view, which arms the fall-off check above.
            _isBeDead = true;
        }
        if (Is_DefBomb && _isBeDead && DefBombAction != null)
        {
            if (_screen.x > Screen.width || _screen.x < 0 || _screen.y > Screen.height || _screen.y < 0)
            {
                print("偏转炸弹除了屏幕了------" + _screen);
               // Fires with z zeroed. Nulling the action afterwards makes it run only once.
               DefBombAction(new Vector3(transform.position.x, transform.position.y, 0));
               DestroyObject(gameObject,1f);
               DefBombAction = null;
            }
        }
        if(FireTan&&rigidbody!=null){
			// Runs every frame, so vertical speed compounds: 2 becomes 20, then 200.
			rigidbody.velocity=new Vector3(rigidbody.velocity.x,rigidbody.velocity.y*10,0);
		}

    }

    /// <summary>
    /// Uses the position from the last Update and is true only inside the 0..width by 0..height
    /// screen rectangle.
    /// </summary>
    [HideInInspector]
    public bool IsInScreen
    {
        get
        {
            if (
                _screen.x > Screen.width
                ||
                _screen.x < 0
                ||
                _screen.y > Screen.height
                ||
                _screen.y < 0)
            {            
                return false;
            }
            else if (_screen.y <= -10)
            {
                return false;
            }
            return true;
        }
    }
}
