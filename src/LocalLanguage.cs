using UnityEngine;

/// <summary> 지역 언어 </summary>
public static class LocalLanguage {
    /// <summary> 기본 언어 </summary>
    private const SystemLanguage default_language = SystemLanguage.English;
    /// <summary> 텍스트 파일명</summary>
    private const string TEXT_FILE_NAME_FORMAT = "Text/{0}";
    /// <summary> 현재 언어 </summary>
    public static SystemLanguage language;
    /// <summary> 언어 인덱스 </summary>
    private static int languageIndex;
    public static string strFileName { get { return string.Format(TEXT_FILE_NAME_FORMAT, language); } }

    public static int LanguageIndex { get { return languageIndex; } }
    /// <summary> 클래스 초기화 함수 </summary>
    static LocalLanguage() {
        switch(Application.systemLanguage) {
        case SystemLanguage.Spanish:
            language = SystemLanguage.Spanish;
            languageIndex = 1;
            break;
        case SystemLanguage.English:
            languageIndex = 0;
            language = SystemLanguage.English;
            break;
        default:
            language = default_language;
            languageIndex = 0;
            break;
        }
    }
}
