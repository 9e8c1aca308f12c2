/// <summary>
/// One animal's record from the bundled animal data, filled by LitJson.
/// </summary>
public class MonsterData {//몬스터 데이터
	public int Id;
	public string Name;
	public string ImgName;
	public bool IsBoss;
	public string SkillName;
}
