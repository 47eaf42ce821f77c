/*
 * Keeps the player's progress in scores.dat in step with the ddobj component on the ddo object.
 * Start loads the file while ddobj.game is still false and saves on every later start. Load either
 * copies the stored ScoreData fields into ddobj or, on first run, writes default values to both
 * ddobj and the file. Save copies ddobj back into a new ScoreData and serializes it.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class saveload : MonoBehaviour {
	
	void Start () {
		if (GameObject.Find ("ddo").GetComponent<ddobj>().game == false) {
			Load();
			// After game is set here, any later start of this script saves instead, so the file
			// gets whatever ddobj holds at that moment.
			GameObject.Find("ddo").GetComponent<ddobj>().game=true;
		} else {
			Save();		
		}

	}

	void Update () {

	}
	public void Save() 
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file;
		ScoreData scoreData = new ScoreData();

		file = File.OpenWrite(Application.persistentDataPath + "/scores.dat");		
			scoreData.gold = GameObject.Find("ddo").GetComponent<ddobj>().gold;
			scoreData.stat1=GameObject.Find("ddo").GetComponent<ddobj>().stat1;
			scoreData.stat2= GameObject.Find("ddo").GetComponent<ddobj>().stat2;
			scoreData.lvl = GameObject.Find("ddo").GetComponent<ddobj>().lvl;
			scoreData.st1 = GameObject.Find("ddo").GetComponent<ddobj>().st1;
			scoreData.st2=GameObject.Find("ddo").GetComponent<ddobj>().st2;
			scoreData.sp1 = GameObject.Find("ddo").GetComponent<ddobj>().sp1;
			scoreData.sp2=GameObject.Find("ddo").GetComponent<ddobj>().sp2;
		
		bf.Serialize(file, scoreData);
		file.Close();		
	}
	
	public void Load()
	{			
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file;
		if (File.Exists(Application.persistentDataPath + "/scores.dat"))
		{			
			// The binder lets only ScoreData be rebuilt from the file; any other type name throws
			// SerializationException, and the finally still closes the stream.
			bf.Binder = new ScoreDataBinder();
			file = File.Open(Application.persistentDataPath + "/scores.dat", FileMode.Open);
			ScoreData scoreData;
			try { scoreData = (ScoreData) bf.Deserialize(file); } finally { file.Close(); }
			GameObject.Find("ddo").GetComponent<ddobj>().gold = scoreData.gold;
			GameObject.Find("ddo").GetComponent<ddobj>().stat1= scoreData.stat1;
			GameObject.Find("ddo").GetComponent<ddobj>().stat2 = scoreData.stat2;
			GameObject.Find("ddo").GetComponent<ddobj>().lvl= scoreData.lvl;
			GameObject.Find("ddo").GetComponent<ddobj>().st1= scoreData.st1;
			GameObject.Find("ddo").GetComponent<ddobj>().st2= scoreData.st2;
			GameObject.Find("ddo").GetComponent<ddobj>().sp1= scoreData.sp1;
			GameObject.Find("ddo").GetComponent<ddobj>().sp2= scoreData.sp2;
		}
		else
		{
			file = File.Create(Application.persistentDataPath + "/scores.dat");
			ScoreData scoreData = new ScoreData(); 
			// First-run defaults are 0 gold, level 1, stat1 0.5, stat2 28, st1 10, st2 3, sp1 5
			// and sp2 15. setzn's formulas and strela3's damage are built around these base
			// values.
			scoreData.gold=0;
			GameObject.Find("ddo").GetComponent<ddobj>().gold = scoreData.gold;
			scoreData.stat1 = 0.5f;
			GameObject.Find("ddo").GetComponent<ddobj>().stat1= scoreData.stat1;
			scoreData.stat2 = 28;
			GameObject.Find("ddo").GetComponent<ddobj>().stat2 = scoreData.stat2;
			scoreData.lvl = 1;
			GameObject.Find("ddo").GetComponent<ddobj>().lvl= scoreData.lvl;
			scoreData.st1= 10;
			GameObject.Find("ddo").GetComponent<ddobj>().st1= scoreData.st1;
			scoreData.st2=3;
			GameObject.Find("ddo").GetComponent<ddobj>().st2= scoreData.st2;
			scoreData.sp1=5;
			GameObject.Find("ddo").GetComponent<ddobj>().sp1= scoreData.sp1;
			scoreData.sp2=15;
			GameObject.Find("ddo").GetComponent<ddobj>().sp2=scoreData.sp2;
			
			bf.Serialize(file, scoreData);
			file.Close();
		}
	}
}

/// <summary>
/// These fields mirror ddobj's one for one. BinaryFormatter stores fields by name, so renaming one
/// changes how existing scores.dat files are read.
/// </summary>
[System.Serializable]
class ScoreData 
{ 
	public float gold; 
	public float stat1; 
	public float stat2; 
	public int lvl;
	public int st1; 
	public int st2; 
	public int sp1; 
	public int sp2; 

}

class ScoreDataBinder : SerializationBinder
{
	public override System.Type BindToType(string assemblyName, string typeName)
	{
		if (typeName == typeof(ScoreData).FullName)
		{
			return typeof(ScoreData);
		}
		throw new SerializationException("Unexpected type in scores.dat: " + typeName);
	}
}
