/*
 * Wraps static calls to an Android Java plugin. The calls read device info (phone number,
 * language, country codes, SDK level), hide the system UI and set an alarm. The static constructor
 * binds the plugin to the current activity on Android. On other platforms mPlugin stays null and
 * each wrapper returns a fixed default instead. A component instance exists only to receive focus
 * events, so the hide-system-UI flag can be re-applied each time the app regains focus.
 */
using UnityEngine;

public class DRARIRANativeUtil : MonoBehaviour
{
    #region Static
    private static DRARIRANativeUtil mInst = null;
    private static bool mIsHideSystemUI = false;

    private static AndroidJavaObject mPlugin = null;
    #endregion

    #region Constructor
    /// <summary>
    /// A static constructor runs once, before the first use of any static member, so mPlugin is
    /// bound before any wrapper calls it on Android.
    /// </summary>
    static DRARIRANativeUtil()
    {
        if (mPlugin == null && Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            mPlugin = new AndroidJavaClass("net.selretix.plugin.DRARIRANativeUtil");
            mPlugin.CallStatic("Init", activity);
        }        
    }
    #endregion
   
    #region Initialize
    void Awake()
    {
        mInst = this;
        DontDestroyOnLoad(this);
    }

    // 포커스 변경시 숨김바 처리
    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus && mIsHideSystemUI)
        {
            HideSystemUI();
        }
    }
    #endregion

    #region Native function
    /// <summary> 폰 번호 정보 가져오기 </summary>
    public static string GetPhoneNumber()
    {
        string _phoneNumber = string.Empty;
        // Off Android the result is an empty string.
        if (Application.platform == RuntimePlatform.Android)
            _phoneNumber = mPlugin.CallStatic<string>("GetPhoneNumber");

        return _phoneNumber;
    }

    /// <summary> 언어 정보 가저오기 </summary>
    public static string GetSystemLanguage()
    {
        string _systemLanguage = "EN_US";
        if (Application.platform == RuntimePlatform.Android)
        {
            _systemLanguage = mPlugin.CallStatic<string>("GetSystemLanguage");
            if (string.IsNullOrEmpty(_systemLanguage))
            {
                _systemLanguage = "EN_US";
            }
        }
        // A null or empty result falls back to the default first, then the value is upper-cased,
        // e.g. "en_us" becomes "EN_US".
        return _systemLanguage.ToUpper();

    }

    /// <summary> 시스템 국개 전화정보 가져오기 </summary>
    public static string GetSystemCountry()
    {
        string _countryCode = "USA";
        if (Application.platform == RuntimePlatform.Android)
        {
            _countryCode = mPlugin.CallStatic<string>("GetSystemCountry");
            if (string.IsNullOrEmpty(_countryCode))
            {
                _countryCode = "USA";
            }
        }
        return _countryCode.ToUpper();
    }

    /// <summary> 사용자 국가 번호 정보 가져오기 </summary>
    public static string GetCountryCode()
    {
        string _countryCode = "US";

        if (Application.platform == RuntimePlatform.Android)
        {
            // Tries the SIM country first, then the network country, and falls back to "US" if
            // both are empty.
            _countryCode = mPlugin.CallStatic<string>("GetSimCountryCode");
            if (string.IsNullOrEmpty(_countryCode))
            {
                _countryCode = mPlugin.CallStatic<string>("GetNetCountryCode");
                if (string.IsNullOrEmpty(_countryCode))
                {
                    _countryCode = "US";
                }
            }
        }

        return _countryCode.ToUpper();
    }

    /// <summary> SIM카드의 나라 코드 </summary>
    public static string GetSimCountryCode()
    {
        string _countryCode = "US";

        if (Application.platform == RuntimePlatform.Android)
        {
            _countryCode = mPlugin.CallStatic<string>("GetSimCountryCode");
            if (string.IsNullOrEmpty(_countryCode))
            {
                _countryCode = "US";
            }
        }
        return _countryCode.ToUpper();
    }

    /// <summary> 네트워크의 나라 코드 </summary>
    public static string GetNetCountryCode()
    {
        string _countryCode = "US";

        if (Application.platform == RuntimePlatform.Android)
        {
            _countryCode = mPlugin.CallStatic<string>("GetNetCountryCode");
            if (string.IsNullOrEmpty(_countryCode))
            {
                _countryCode = "US";
            }
        }
        return _countryCode.ToUpper();
    }

    public static int GetSDKVersion()
    {
        // Off Android this returns 9, which is below the 19 that SetHideSystemUI checks, so hiding
        // is never enabled there.
        int _sdkVersion = 9;

        if (Application.platform == RuntimePlatform.Android)
            _sdkVersion = mPlugin.CallStatic<int>("GetSDKVersion");      

        return _sdkVersion;
    }

    private static void HideSystemUI()
    {
        if (Application.platform == RuntimePlatform.Android)
            mPlugin.CallStatic("HideSystemUI"); 
    }
    #endregion

    #region Access function
    /// <summary>
    /// Only sets the flag and makes sure the component exists. The plugin's HideSystemUI runs on
    /// the next focus gain, not here.
    /// </summary>
    public static void SetHideSystemUI(bool hide)
    {
        if (GetSDKVersion() < 19) // android 4.4보다 작으면 무시
            return;

        if(mInst == null)
        {
            GameObject go = new GameObject("DRARIRANativeUtil");
            // AddComponent runs Awake, which stores mInst and keeps the object across scene loads,
            // so later calls skip this.
            go.AddComponent<DRARIRANativeUtil>();
        }

        mIsHideSystemUI = hide;
    }

    static public void SetAlarm()
    {
        if (Application.platform == RuntimePlatform.Android)
            mPlugin.CallStatic("SetAlarm");
    }
    #endregion
}
