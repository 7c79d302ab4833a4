/// <summary>
/// Holds project asset paths as constants and static helpers that map a cuisine id to a folder. The
/// full Assets/ folders come from the id-taking helpers, which return null for any id other than 1
/// or 2. The shorter strings, such as those from getCuisineConfigPath, LoadLevel and Loadtasks,
/// match the part after a Resources folder in those full paths. LoadLevel and Loadtasks fall back
/// to cuisine 1 instead of null.
/// </summary>
public class DataConst{
	public const string daysDataPath			= "Assets/MasalaExpress/Resources/Days/Days.txt";
	public const string daysDataLoadPath		= "Days/Days";	
	
	/// <summary>
	/// Each begins with a slash, so it can be appended directly to a folder string that has no
	/// trailing slash.
	/// </summary>
	public const string rawDataPath = "/RawItemList.asset";
	public const string itemDataPath = "/FoodItemList.asset";
	public const string appliancesData = "/AppliancesData.asset";  
	public const string comboItemDataPath = "/ComboItemList.asset";
	public const string scriptDirectoryPath = "Assets/MasalaExpress/_Script/";
	public const string cuisine1Geometry = "Geometry/Section_Geometry_1";
	private const string northCusinePrefab = "Geomatry/Section_Geomatry_Cusine1";
	private const string northCusineGeometryName = "Section_Geomatry_Cusine1";
	private const string northCusineLevel = "levels/North/level";
	public const string menuDirectoryCusineOne = "MasalaExpress/Cusine 1/";

	/// <summary>
	/// Returns null for ids other than 1 or 2, so callers must check the result before using it as
	/// a path.
	/// </summary>
	public static string LevelDataPath(int cusineId){
		if(cusineId == 1){
			return "Assets/$Main/$Game/Cuisine1/Resources/Cuisine1Config/Levels/";
		}
		else if(cusineId == 2){
			return "Assets/$Main/$Game/Cuisine2/Resources/Cuisine2Config/Levels/";
		}
		return null;
	}

	public static string TaskDataPath(int cusineId){
		if(cusineId == 1){
			return "Assets/$Main/$Game/Cuisine1/Resources/Cuisine1Config/Tasks/";
		}
		else if(cusineId == 2){
			return "Assets/$Main/$Game/Cuisine2/Resources/Cuisine2Config/Tasks/";
		}
		return null;
	}
	
	/// <summary>
	/// Takes no cuisine id and returns one fixed folder, outside the $Main tree that the other
	/// helpers use.
	/// </summary>
	public static string ScaleData(){
		return "Assets/ME2/Resources/Cuisine1Config/";
	}
	public static string ConfigPath(int cusineId){
		if(cusineId == 1){
			return "Assets/$Main/$Game/Cuisine1/Resources/Cuisine1Config/Config/";
		}
		else if(cusineId == 2){
			return "Assets/$Main/$Game/Cuisine2/Resources/Cuisine2Config/Config/";
		}
		return null;
	}
	
	public static string getCuisineConfigPath(int cuisineId){
		if(cuisineId == 1){
			return "Cuisine1Config/Config/Config";
		}
		else if(cuisineId == 2){
			return "Cuisine2Config/Config/Config";
		}
		return null;
	}
	
	/// <summary>
	/// Both supported ids give the same shared folder; any other id still gets null.
	/// </summary>
	public static string GlobalConfigPath(int cusineId){
		if(cusineId == 1){
			return "Assets/$Main/zzCommon/Resources/Global/Config/";
		}
		else if(cusineId == 2){
			return "Assets/$Main/zzCommon/Resources/Global/Config/";
		}
		return null;
	}
	
	/// <summary>
	/// Unknown ids fall back to cuisine 1, e.g. LoadLevel(3) returns the cuisine 1 level path.
	/// </summary>
	public static string LoadLevel(int cuisineId){
		switch(cuisineId){
		case 1:
			return "Cuisine1Config/Levels/level";
		case 2:
			return "Cuisine2Config/Levels/level";
		default:
			return "Cuisine1Config/Levels/level";
		}
	}

	public static string Loadtasks(int cuisineId){
		switch(cuisineId){
		case 1:
			return "Cuisine1Config/Tasks/TaskList";
		case 2:
			return "Cuisine2Config/Tasks/TaskList";
		default:
			return "Cuisine1Config/Tasks/TaskList";
		}
	}
	
	public static string BoosterIconsPath{
		get{
			return "BoostersData/BoosterIcons/";
		}
	}

	public static string BoosterConfigPath{
		get{
			return "Assets/$Main/zzCommon/Resources/BoostersData/";
		}
	}

	public static string LoadBooster{
		get{
			return "BoostersData/";
		}
	}

	public static string LoadXPData{
		get{
			return "Global/Config/";
		}
	}

	/// <summary>
	/// The id is not range-checked: DecorePath(4) yields "Cuisines/4/Decore/".
	/// </summary>
	public static string DecorePath(int decorId){
		return "Cuisines/"+decorId+"/Decore/"; 
	}
	
	#region cuisine status page
	public static string LoadCuisineValuesPath(){
		return "Global/Config/CuisineData";
	}
	#endregion
}
