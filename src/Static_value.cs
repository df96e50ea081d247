/// <summary>
/// Holds fixed lookup tables as public static arrays: two groups of web addresses, a 3x3 integer
/// table and six 3x3 float tables. Nothing here computes, so any writer to these arrays changes
/// them for every reader.
/// </summary>
public static class Static_value{

	/// <summary>
	/// Rows differ in length, seven entries then three, so index each row by its own Length.
	/// </summary>
	public static string[][] HttpShop=new string[][]{
	new string[]{	"https://avitya.rus/glav/",
					"https://avitya.rus/CPU/",
					"https://avitya.rus/Mother/",
					"https://avitya.rus/VideoCard/",
					"https://avitya.rus/Operativa/",
					"https://avitya.rus/Case/",
					"https://avitya.rus/Monitor/"
}
	,new string[]{  "https://Ividel.rus/index",
					"https://Ividel.rus/console",
					"https://Ividel.rus/smartphone",
	
	}};

	/// <summary>
	/// Row sums differ: 120, 150 and 130.
	/// </summary>
	public static int[,] GameKoefTexnol=new int[3,3]{{80,20,20},
													{10,60,80},
													{40,50,40}};
	
	/// <summary>
	/// Each row of every table is an ordering of 0.15, 0.05 and -0.1, so each row sums to 0.1. The
	/// second and third tables hold identical values.
	/// </summary>
	public static float[][,] GameKoefPolzun=new float[][,]{
			new float[3,3]{	{0.15f,0.05f,-0.1f},
							{-0.1f,0.05f,0.15f},
							{-0.1f,0.15f,0.05f}},
			new float[3,3]{	{-0.1f,0.05f,0.15f},
							{0.15f,0.05f,-0.1f},
							{0.15f,0.05f,-0.1f}},
			new float[3,3]{	{-0.1f,0.05f,0.15f},
							{0.15f,0.05f,-0.1f},
							{0.15f,0.05f,-0.1f}},
			new float[3,3]{	{0.05f,0.15f,-0.1f},
							{-0.1f,0.05f,0.15f},
							{-0.1f,0.15f,0.05f}},
			new float[3,3]{	{0.05f,0.15f,-0.1f},
							{-0.1f,0.15f,0.05f},
							{-0.1f,0.15f,0.05f}},
			new float[3,3]{	{-0.1f,0.15f,0.05f},
							{0.05f,0.15f,-0.1f},
							{-0.1f,0.15f,0.05f}},
	};

	}
