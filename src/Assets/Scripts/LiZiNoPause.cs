/*
 * Sets up a legacy particle effect once in Start and then advances it by hand every frame using
 * pause-independent real time, so it keeps animating while the game is paused through
 * Time.timeScale. Start reads the emitter, animator, system and renderer from the same GameObject
 * and takes lifetime and emission ranges from PlayerControl.Current. It tints the effect from a
 * palette chosen by ColorType, then lets isFruit and DirForce override velocity, size and
 * direction. Update only simulates and never reads Time.deltaTime.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Helpers;
using Assets.Scripts.Pause;

public class LiZiNoPause : MonoBehaviour
{
	private ParticleEmitter particleEmitter;
	private ParticleRenderer particleRenderer;
	private ParticleSystem particleSystem;
	private ParticleAnimator particleAnimator;
	List<Color> ColorList = new List<Color>();
    public bool isFruit;
	/// <summary>
	/// Palette selector read once in Start: values 1 and 3 to 14 add their own colors, and any
	/// other value leaves only white.
	/// </summary>
	public int ColorType;
	public Vector3 DirForce = Vector3.zero;
	// Use this for initialization
	void Start ()
	{
        
		// The emitter and animator are used below without null checks, so the GameObject must
		// carry both; the system and renderer may be absent.
		particleAnimator = GetComponent<ParticleAnimator> ();
		particleEmitter = GetComponent<ParticleEmitter> ();
		particleSystem = GetComponent<ParticleSystem> ();
		particleRenderer = GetComponent<ParticleRenderer> ();
		particleEmitter.minSize = 2.0f;
		particleEmitter.maxSize = 4.0f;
		particleEmitter.minEnergy = PlayerControl.Current.PS_MinLiveTime;
		particleEmitter.maxEnergy = PlayerControl.Current.PS_MaxLiveTime;
        // A negative sizeGrow makes particles shrink over their life, here at a random rate
        // between 0.3 and 0.5.
        particleAnimator.sizeGrow = RandomHelper.GetFloat(-0.5f, -0.3f);
		if (ColorType == 1) {
			ColorList.Add (new Color (252.0f / 255.0f, 237.0f / 255.0f, 0.0f / 255.0f));
			ColorList.Add (new Color (255.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f));
		} else if (ColorType == 3) {
			ColorList.Add (Color.yellow);
			ColorList.Add (new Color (249.0f / 255.0f, 6.0f / 255.0f, 6.0f / 255.0f));
			ColorList.Add (Color.green);
		} else if (ColorType == 4) {
			ColorList.Add (new Color (255.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f));
			ColorList.Add (new Color (255.0f / 255.0f, 239.0f / 255.0f, 0.0f / 255.0f));
		} else if (ColorType == 5) {
			ColorList.Add (new Color (209.0f / 255.0f, 14.0f / 255.0f, 250.0f / 255.0f));
		} else if (ColorType == 6) {
			ColorList.Add (new Color (220.0f / 255.0f, 213.0f / 255.0f, 255.0f / 255.0f));
		} else if (ColorType == 7) {
			ColorList.Add (new Color (250.0f / 255.0f, 191.0f / 255.0f, 223.0f / 255.0f));
			ColorList.Add (new Color (252.0f / 255.0f, 237.0f / 255.0f, 0.0f / 255.0f));
			ColorList.Add (new Color (248.0f / 255.0f, 74.0f / 255.0f, 209.0f / 255.0f));
		} else if (ColorType == 8) {
			ColorList.Add (new Color (209.0f / 255.0f, 14.0f / 255.0f, 250.0f / 255.0f));
			ColorList.Add (new Color (1.0f / 255.0f, 0.0f / 255.0f, 211.0f / 255.0f));
		} else if (ColorType == 9) {
			ColorList.Add (new Color (106.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f));
		}else if(ColorType==10)//黄
		{
			ColorList.Add(new Color(252.0f/255.0f,237.0f/255.0f,0.0f/255.0f));
		}
		else if(ColorType==11)//黄 //红
		{
			ColorList.Add(new Color(255.0f/255.0f,0.0f/255.0f,4.0f/255.0f));
			ColorList.Add(new Color(255.0f/255.0f,239.0f/255.0f,0.0f/255.0f));
		}
		else if(ColorType==12)//绿   //红
		{
			ColorList.Add(new Color(255.0f/255.0f,0.0f/255.0f,4.0f/255.0f));
			ColorList.Add(new Color(24.0f/255.0f,212.0f/255.0f,6.0f/255.0f));
		}
		else if(ColorType==13)//黄
		{
			ColorList.Add(new Color(252.0f/255.0f,237.0f/255.0f,0.0f/255.0f));
		}
		else if(ColorType==14)//绿  //红
		{
			ColorList.Add(new Color(252.0f/255.0f,0.0f/255.0f,4.0f/255.0f));
			ColorList.Add(new Color(24.0f/255.0f,212.0f/255.0f,0.0f/255.0f));
		}
		// White is appended for every ColorType, so the list is never empty when a color is drawn;
		// for ColorType 1 the pick is among three entries, the two above and white.
		ColorList.Add (Color.white);
		if (particleRenderer != null) {
		    particleRenderer.materials [0].color = ColorList [RandomHelper.GetInt (0, ColorList.Count)];
		}
		
        // Fruit effects get a wider random velocity spread (20 to 25 on x and y) than the
        // non-fruit branch below (15 to 20).
        particleEmitter.rndVelocity = new Vector3(RandomHelper.GetFloat(20, 25), RandomHelper.GetFloat(20, 25), RandomHelper.GetFloat(20, 20));

		// Non-fruit effects replace the fruit settings with a fixed shrink of 0.2, a smaller
		// minimum size and emission counts from PlayerControl.Current.
		if (!isFruit) {
			
			particleAnimator.sizeGrow = -0.2f;
			particleEmitter.rndVelocity = new Vector3 (RandomHelper.GetFloat (15, 20), RandomHelper.GetFloat (15, 20), RandomHelper.GetFloat (15, 20));
			particleEmitter.minEnergy = PlayerControl.Current.PS_MinLiveTime;
			particleEmitter.maxEnergy = PlayerControl.Current.PS_MaxLiveTime;
		    particleEmitter.minSize = 1.0f;
		    particleEmitter.maxSize = 4.0f;
		    particleEmitter.minEmission = PlayerControl.Current.PS_MinEmission;
		    particleEmitter.maxEmission = PlayerControl.Current.PS_MaxEmission;
		}
		
		// A zero DirForce means no directed push; otherwise particles get ten times DirForce as
		// world velocity, so (0, 1, 0) gives (0, 10, 0).
		if (!DirForce.Equals (Vector3.zero)) {
		    particleEmitter.worldVelocity = this.DirForce * 10;
		}
	}

	
	// Update is called once per frame
	void Update ()
	{
	    // Advancing by PauseRealTime.deltaTime keeps the effect moving while Time.timeScale is 0;
	    // each component is checked because either may be missing.
	    if (particleEmitter != null) {
	        particleEmitter.Simulate(PauseRealTime.deltaTime);
	    }
        if (particleSystem != null) {
            particleSystem.Simulate(PauseRealTime.deltaTime, true, false);
        }
	}
}
