using UnityEngine;
using UnityEngine.Advertisements;

public class OpenGame : MonoBehaviour {

    public GoogleAnalyticsV3 gav3;
    /// <summary>
    /// These are the taps needed to leave the splash. With tapsToClose = 2, the second press loads
    /// the next scene.
    /// </summary>
    private int tapsToClose = 2;
    private float _timer = 0.2f;

	private void Awake()
	{
        StaticVariables.gaV3 = gav3;
        LevelLoader.Download();
        ProgressLoader.Download();
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }

	// Use this for initialization
	void Start () {
        QualitySettings.vSyncCount = 1;
        if(StaticVariables.gaV3!=null)
        StaticVariables.gaV3.StartSession();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(Input.GetMouseButtonDown(0)) {   tapsToClose--; }
        // Once tapsToClose reaches zero, Close runs on every frame until the scene switch happens.
        if(tapsToClose<=0) Close();
    }
    
    public void Close()
    { 
        // Scene 2 is loaded until the tutorial is recorded as done, and scene 1 after that.
        if(!ProgressLoader.GetTutorial())
		Application.LoadLevel(2);
        else Application.LoadLevel(1);
        if(StaticVariables.gaV3 != null)
        StaticVariables.gaV3.LogScreen("Logo");
    }
}
