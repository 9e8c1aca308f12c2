/*
 * Parses a bundled Resources text asset into T with LitJson; if the asset is missing or not JSON, it
 * logs an error, hands back a new default T and returns false.
 */
using UnityEngine;
using LitJson;

public class JsonFileData
{
    public static bool LoadData<T>(string path, out T data)
    {
        try
		{
			TextAsset res = Resources.Load<TextAsset>(path);
	        data = JsonMapper.ToObject<T>(res.text);

	        Resources.UnloadAsset(res);
	        return true;
		}
		catch(System.Exception e) when (e is System.NullReferenceException || e is JsonException)
		{
			string msg = string.Format("{0} 파일이 존재하지 않거나 JSON파일이 아닙니다. 기본 복구 데이터로 대체됩니다.", path);
			Debug.LogError(msg);
			data = (T)System.Activator.CreateInstance(typeof(T));
			return false;
		}
    }
}
