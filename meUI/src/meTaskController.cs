/*
 * Supplies the option lists and lookups that a task setup UI needs. It turns the current cuisine's
 * products, ingredients and stations, the decor entries, the customer configs and the boosters
 * into name arrays, numbering arrays, counts and ID-to-position mappings. Awake registers the
 * singleton and initializes the game, pre-level, merchandise, decor and cuisine controllers in
 * that order, caching each instance for later reads. Name arrays put a "Select" placeholder at
 * index 0, so positions from getIndexs are one-based to match them, while the getX(index) lookups
 * take zero-based positions. The static wrappers forward to instance and need Awake or Init to
 * have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class meTaskController : MonoBehaviour {

	/// <summary>
	/// Singleton reference used by every static wrapper; set by Awake, or by Init when the object
	/// is found in the scene.
	/// </summary>
	public static meTaskController instance;
	/// <summary>
	/// Task type names; not filled in this class, and each entry i becomes entry i+1 of
	/// getTasksType.
	/// </summary>
	public List<string> TypeOfTasks;
	public List<string> QuantityType;
	public List<string> FoodSubtype;
	private meCuisineController cuisineController;
	public UIDecore decorController;
	private meGameController gamecont;
	private UIPreLevelSelect Prelevelforbooster;
	private meMerchandizeController merchController;

	/// <summary>
	/// Fills QuantityType with five fixed labels and FoodSubtype with two; FoodSubtype positions 0
	/// (products) and 1 (ingredients) match the subType values that getIndexs handles for type 1.
	/// </summary>
	public meTaskController()
	{
		List<string> quantityType = new List<string>();
		quantityType.Add ("NA");
		quantityType.Add ("And");
		quantityType.Add ("Or");
		quantityType.Add ("All");
		quantityType.Add ("Combination");
		QuantityType = quantityType;
		quantityType = new List<string>();
		quantityType.Add ("Product");//0
		quantityType.Add ("igrediant");//1
		FoodSubtype = quantityType;
	}

	/// <summary>
	/// Each dependent controller is initialized through its static Init before its instance is
	/// read, so the cached references are set before any getter runs; every getter that touches
	/// cuisine, decor, customer or booster data depends on this.
	/// </summary>
	void Awake () 
	{
		instance = this;
		meGameController.initi ();
		gamecont= meGameController.instance;
		UIPreLevelSelect.Init ();
		Prelevelforbooster = UIPreLevelSelect.instance;
		meMerchandizeController.Init ();
		merchController = meMerchandizeController.instance;
		UIDecore.Init ();
		decorController = UIDecore.instance;
		meCuisineController.Init ();
		cuisineController= meCuisineController.instance;
	}

	void Start () {
	}

	/// <summary>
	/// Finds the component in the loaded scene, for callers that need the static wrappers before or
	/// without this object's Awake; instance stays null if none exists.
	/// </summary>
	public static void Init()
	{
		instance = GameObject.FindObjectOfType<meTaskController> ();
	}

	/// <summary>
	/// Builds TypeOfTasks.Count + 1 entries with "Select" first, e.g. tasks A and B give [Select,
	/// A, B].
	/// </summary>
	public string[] getTasksType()
	{
		string[] tasks = new string[TypeOfTasks.Count+1];
		tasks [0] = "Select";
		for (int i = 0; i < TypeOfTasks.Count; i++) 
		{
			tasks [i + 1] = TypeOfTasks [i];
		}
		return tasks;
	}

	public static  string[] getTaskType()
	{
		return instance.getTasksType();
	}

	/// <summary>
	/// Returns QuantityType as a new array, with no placeholder entry; getFoodSubtype does the same
	/// for FoodSubtype.
	/// </summary>
	public string[] getQuantityType()
	{
		string[] tasks = new string[QuantityType.Count];
		for (int i = 0; i < QuantityType.Count; i++) 
		{
			tasks [i] = QuantityType [i];
		}
		return tasks;
	}

	public string[] getFoodSubtype()
	{
		string[] tasks = new string[FoodSubtype.Count];
		for (int i = 0; i < FoodSubtype.Count; i++) 
		{
			tasks [i] = FoodSubtype [i];
		}
		return tasks;
	}

	public static  string[] GetQuantityType()
	{
		return instance.getQuantityType();
	}

	public static  string[] getfoodSubtype()
	{
		return instance.getFoodSubtype();
	}

	/// <summary>
	/// Maps an ID to its one-based position in the list chosen by type: 1 with subType 0 for
	/// products or 1 for ingredients, 2 for stations, 3 for decor, 5 for customers and 7 for
	/// boosters. The position lines up with the name array that starts with "Select"; for example a
	/// product ID found at list position 2 returns 3, its name's index in getProductIndex. Returns
	/// 0, the placeholder, when the ID is absent or type or subType is any other value.
	/// </summary>
	public int getIndexs(int ID,int type, int subType)
	{
		switch(type)
		{
		case 1:
		{
			switch(subType)
			{
			case 0:
			{
				for(int i=0;i< cuisineController.selectedCuisineController.cuisineProducts.Count;i++)
				{
					if(cuisineController.selectedCuisineController.cuisineProducts[i].product
						.ID == ID)
					{
						return (i+1);
					}
				}
				break;
			}
			case 1:
			{
				for(int i=0; i < cuisineController.ingData.ingData.Count;i++)
				{
					if(cuisineController.ingData.ingData[i].ingID == ID)
					{
						return (i + 1);
					}
				}
			break;
			}
			}
		break;
		}
		case 2:
			{
				for(int i =0; i < cuisineController.selectedCuisineController.cuisineStations.Count;i++)
				{
					if(cuisineController.selectedCuisineController.cuisineStations[i].stationID == ID)
					{
						return (i + 1);
					}
				}
			break;
			}
		case 3:
			{
				for(int i =0; i < decorController.decoreControllers.Count; i++)
				{
					if(decorController.decoreControllers[i].decoreProperties.ID == ID)
					{
						return (i + 1);
					}
				}
			break;
			}
		case 5:
			{
				for(int i =0; i< gamecont.globalData.customerConfig.Length; i++)
				{
					if(	gamecont.globalData.customerConfig[i].ID == ID)
					{
						return  (i + 1);
					}
				}
			break;
			}
		case 7:
			{
				// The loop is bounded by boosterNames but reads boosterID, so boosterID must hold
				// at least as many entries as boosterNames.
				for(int i =0; i< Prelevelforbooster.PreLevelSelection_Config.boosterNames.Count; i++)
				{
					if( Prelevelforbooster.PreLevelSelection_Config.boosterID[i] == ID)
					{
						return (i + 1);
					}
				}
			break;
			}
		}
		return 0;
	}

	/// <summary>
	/// Produces the labels "1" through n for the n products of the selected cuisine, e.g. three
	/// products give [1, 2, 3]; an empty list gives an empty array. The sibling methods below do
	/// the same for ingredients, stations, decor, customers and boosters.
	/// </summary>
	public string[] getNumberofFoodItems()
	{
		string[] foodLength = new string[cuisineController.selectedCuisineController.cuisineProducts.Count];
		for (int i = 0; i < cuisineController.selectedCuisineController.cuisineProducts.Count; i++)
		{
			foodLength [i] = (i+1).ToString ();
		}
		return foodLength;	
	}

	public string[] getNumberOfingrediantItems()
	{
		string[] foodLength = new string[cuisineController.ingData.ingData.Count];
		for (int i = 0; i < cuisineController.ingData.ingData.Count; i++)
		{
			foodLength [i] = (i+1).ToString ();
		}
		return foodLength;	
	}

	public string[] getNumberofEquipmentItems()
	{
		string[] foodLength = new string[cuisineController.selectedCuisineController.cuisineStations.Count];
		for (int i = 0; i < cuisineController.selectedCuisineController.cuisineStations.Count; i++)
		{
			foodLength [i] = (i+1).ToString ();
		}
		return foodLength;	
	}

	public string[] getNumberofDecorItems()
	{
		string[] foodLength = new string[decorController.decoreControllers.Count];
		for (int i = 0; i < decorController.decoreControllers.Count; i++)
		{
			foodLength [i] = (i+1).ToString ();
		}
		return foodLength;	
	}

	public string[] getNumberofCustomers()
	{
		string[] foodLength = new string[gamecont.globalData.customerConfig.Length];
		for (int i = 0; i < gamecont.globalData.customerConfig.Length; i++)
		{
			foodLength [i] = (i+1).ToString ();
		}
		return foodLength;	
	}

	public string[] getNumberofBoosters()
	{
		string[] foodLength = new string[Prelevelforbooster.PreLevelSelection_Config.boosterNames.Count];
		for (int i = 0; i < Prelevelforbooster.PreLevelSelection_Config.boosterNames.Count; i++)
		{
			foodLength [i] = (i+1).ToString ();
		}
		return foodLength;	
	}

	/// <summary>
	/// Counts by stepping through the list, so the result equals the product list's Count; the
	/// count methods that follow use the same pattern for their lists.
	/// </summary>
	public int getcountofFoodItems()
	{
		int finalvalue = 0;
		for (int i = 0; i < cuisineController.selectedCuisineController.cuisineProducts.Count; i++)
		{
			finalvalue++;
		}
		return finalvalue;	
	}

	public int getcountofIngrediantItems()
	{
		int finalvalue = 0;
		for (int i = 0; i < cuisineController.ingData.ingData.Count; i++)
		{
			finalvalue++;
		}
		return finalvalue;	
	}

	public int getcountofEquipments()
	{
		int finalvalue = 0;
		for (int i = 0; i < cuisineController.selectedCuisineController.cuisineStations.Count; i++)
		{
			finalvalue++;
		}
		return finalvalue;	
	}

	public int getcountofDecor()
	{
		int finalvalue = 0;
		for (int i = 0; i < decorController.decoreControllers.Count; i++)
		{
			finalvalue++;
		}
		return finalvalue;	
	}

	public int getcountCustomers()
	{
		int finalvalue = 0;
		for (int i = 0; i < gamecont.globalData.customerConfig.Length; i++)
		{
			finalvalue++;
		}
		return finalvalue;	
	}

	public int getcountofboosters()
	{
		int finalvalue = 0;
		for (int i = 0; i < Prelevelforbooster.PreLevelSelection_Config.boosterNames.Count; i++)
		{
			finalvalue++;
		}
		return finalvalue;	
	}

	/// <summary>
	/// Lists product names after a "Select" entry, so name k+1 belongs to product k and a position
	/// from getIndexs indexes it directly.
	/// </summary>
	public string[] getProductIndex()
	{
		string[] foodLength = new string[cuisineController.selectedCuisineController.cuisineProducts.Count+1];
		foodLength[0]= "Select";
		for (int i = 0; i < cuisineController.selectedCuisineController.cuisineProducts.Count; i++)
		{
			foodLength [i+1] = cuisineController.selectedCuisineController.cuisineProducts[i].product.productName;
		}
		return foodLength;	
	}

	public string[] getIngrediantIndex()
	{
		string[] foodLength = new string[cuisineController.ingData.ingData.Count+1];
		foodLength[0] = "Select";
		for (int i = 0; i < cuisineController.ingData.ingData.Count; i++)
		{
			foodLength [i+1] = cuisineController.ingData.ingData[i].ingName;
		}
		return foodLength;	
	}

	public string[] getDecorIndex()
	{
		string[] foodLength = new string[decorController.decoreControllers.Count+1];
		foodLength[0]= "Select";
		for (int i = 0; i < decorController.decoreControllers.Count; i++)
		{
			foodLength [i+1] = decorController.decoreControllers[i].decoreProperties.name;
		}
		return foodLength;	
	}

	public string[] getBoosterIndex()
	{
		string[] foodLength = new string[Prelevelforbooster.PreLevelSelection_Config.boosterNames.Count+1];
		foodLength[0]= "Select";
		for (int i = 0; i < Prelevelforbooster.PreLevelSelection_Config.boosterNames.Count; i++)
		{
			foodLength [i+1] = Prelevelforbooster.PreLevelSelection_Config.boosterNames[i];
		}
		return foodLength;	
	}

	public string[] getCustomerIndex()
	{
		string[] foodLength = new string[gamecont.globalData.customerConfig.Length+1];
		foodLength[0]= "Select";
		for (int i = 0; i < gamecont.globalData.customerConfig.Length; i++)
		{
			foodLength [i+1] = gamecont.globalData.customerConfig[i].Name;
		}
		return foodLength;	
	}

	public string[] getEquipIndex()
	{
		string[] foodLength = new string[cuisineController.selectedCuisineController.cuisineStations.Count+1];
		foodLength[0]= "Select";
		for (int i = 0; i < cuisineController.selectedCuisineController.cuisineStations.Count; i++)
		{
			foodLength [i+1] = cuisineController.selectedCuisineController.cuisineStations[i].stationName;
		}
		return foodLength;	
	}

	/// <summary>
	/// Takes a zero-based position, one less than the matching index in getProductIndex, and
	/// returns null for any index outside the list, negative included.
	/// </summary>
	public meProduct getProduct(int index)
	{
		for(int i = 0; i < cuisineController.selectedCuisineController.cuisineProducts.Count; i++ )
		{
			if(index == i)
			{
				return cuisineController.selectedCuisineController.cuisineProducts[i] ;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the ingredient ID at the zero-based position, or 0 when the position is outside the
	/// list.
	/// </summary>
	public int getIngrediant(int index)
	{
		for(int i = 0; i < cuisineController.ingData.ingData.Count; i++ )
		{
			if(index == i)
			{
				return cuisineController.ingData.ingData[i].ingID;
			}
		}
		return 0;
	}


	public meStaionController getEquipments(int index)
	{
		for(int i = 0; i < cuisineController.selectedCuisineController.cuisineStations.Count; i++ )
		{
			if(index == i)
			{
				return cuisineController.selectedCuisineController.cuisineStations[i];
			}
		}
		return null;
	}

	public meDecoreController getDecor(int index)
	{
		for(int i = 0; i < decorController.decoreControllers.Count; i++ )
		{
			if(index == i)
			{
				return decorController.decoreControllers[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns boosterID at the zero-based position, with the range limited by the length of
	/// boosterNames, or 0 when out of range.
	/// </summary>
	public int getboosterID(int index)
	{
		for(int i = 0; i < Prelevelforbooster.PreLevelSelection_Config.boosterNames.Count; i++ )
		{
			if(index == i)
			{
				return Prelevelforbooster.PreLevelSelection_Config.boosterID[i];
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the customer config at the zero-based position, or null when out of range.
	/// </summary>
	public CustomerConfig getcustomers(int index)
	{
		for(int i = 0; i < gamecont.globalData.customerConfig.Length; i++ )
		{
			if(index == i)
			{
				return gamecont.globalData.customerConfig[i];
			}
		}
		return null;
	}

	/// <summary>
	/// These static wrappers forward to the instance methods and throw a NullReferenceException if
	/// instance has not been set by Awake or Init.
	/// </summary>
	public static string[] GetNumberOfFoodItems()
	{
		return instance.getNumberofFoodItems ();
	}

	public static string[] GetNumberOfingrediantItems()
	{
		return instance.getNumberOfingrediantItems ();
	}

	public static string[] GetNumberOfEquiments()
	{
		return instance.getNumberofEquipmentItems ();
	}

	public static string[] GetNumberofDecorItems()
	{
		return instance.getNumberofDecorItems ();
	}

	public static string[] GetNumberofCustomers()
	{
		return instance.getNumberofCustomers ();
	}

	public static string[] GetNumberofBoosters()
	{
		return instance.getNumberofBoosters ();
	}
}
