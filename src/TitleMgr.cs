/*
 * Drives the title scene. Start hides the system UI, loads strings and game data, sets up in-app
 * purchases and shows the logo for fenviVikLogoShowTime seconds. It then activates Play Games and,
 * if the user is not yet authenticated, starts sign-in. The sign-in callback records a login or
 * logout and ends loading by showing the title and the touch prompt; an authenticated user's loading
 * ends at once. Only after that does a touch (the first one) load MainScene additively, after which
 * this object destroys itself; Escape quits at any time.
 */
using UnityEngine;
using System.Collections;

public class TitleMgr : MonoBehaviour
{
	public GameObject loadingMgr;
	public GameObject touchScreenObj;
	public GameObject titleObj;
	public GameObject fenviVikLogo;
	
	public float fenviVikLogoShowTime = 1.0f;
	
	private bool isLoadingComplete;
    private const string INAPP_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	private string[] PIDS = new string[]
	{
	"10dia", "50dia", "100dia", "1000dia"
	};			
	
	void Start()
	{
		DRARIRANativeUtil.SetHideSystemUI(true);
		
		// 문자열 데이터 읽기
		StrMgr.LoadStr();
		// Game data is loaded here, before sign-in, because the sign-in callback writes to
		// GameData.user.
		GameData.LoadAll();

		//----- inapp set init -----
		DRARIRAInapp.Instance.Init( INAPP_KEY, PIDS, null );
		
		// custom logo 표시
		StartCoroutine("ShowLogoDelay");
	}

	IEnumerator ShowLogoDelay()
	{
		fenviVikLogo.SetActive(true);
		
		yield return new WaitForSeconds(fenviVikLogoShowTime);
		
		fenviVikLogo.SetActive(false);
		// 로딩시작
		LoadingStart();
	}
	
	private void LoadingStart()
	{
		GooglePlayGames.PlayGamesPlatform.Activate ();
		loadingMgr.SetActive(true);
		
		// Sign-in is started only for a user who is not authenticated, and its callback then
		// reaches DataLoadingComplete; an authenticated user completes loading at once.
		if(!Social.Active.localUser.authenticated)
		{
			SignIncheck();
		}
		else
		{
			DataLoadingComplete();
		}
	}
	
	private void DataLoadingComplete()
	{
		isLoadingComplete = true;
		
		ADPopComplete();
		MainManager.isPopupAD = true;
	}
	
	private void ADPopComplete()
	{
		Singleton<AdMobMgr>.Instance.ClearPopFunc();
		loadingMgr.SetActive(false);
		titleObj.SetActive(true);
		touchScreenObj.SetActive(true);
	}
	
	public void OnTouchScreen()
	{
		// Touches are ignored until loading has completed, and after the first one.
		if(!isLoadingComplete)
		{
			return;
		}
		isLoadingComplete = false;
		
		StartCoroutine("LoadMainScene");
	}
	
	IEnumerator LoadMainScene()
	{
		loadingMgr.SetActive(true);
		
		// The additive load keeps the title scene's objects loaded; the Destroy below then removes
		// this manager.
		yield return Application.LoadLevelAdditiveAsync("MainScene");
		
		loadingMgr.SetActive(false);
		
		Destroy(gameObject);
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
    public void SignIncheck()
    {
        Social.localUser.Authenticate((bool success) =>
		{
			// On success, the name and id are stored and saved; on failure, the user is logged
			// out. Either way, loading completes.
			if(success)
			{			
				GameData.user.LogIn(Social.localUser.userName, Social.localUser.id);
				GameData.user.Save ();
			}
			else
			{
				GameData.user.LogOut();
			}		
			
			DataLoadingComplete();
		});
    }
}
