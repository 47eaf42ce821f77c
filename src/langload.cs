/*
 * Picks the interface language at startup. Start caches the LanguageManager singleton and calls
 * Load. Load reads the saved language code from lang.dat under the persistent data path, or on
 * first run writes a file holding "en". Either way the code goes to ChangeLanguage, but the lang1
 * component is added to GameObject3 only when the file already existed.
 */
using UnityEngine;
using System;
using SmartLocalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
public class langload : MonoBehaviour {
    private LanguageManager thisLanguageManager;

    void Start () {
        thisLanguageManager = LanguageManager.Instance;
        this.Load();
    }

    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/lang.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder lets only the Lang type be rebuilt; any other type name throws
            // SerializationException, which passes out of Load after the finally closes the file.
            bf.Binder = new LangBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/lang.dat", FileMode.Open);
            Lang langData;
            try { langData = (Lang)bf.Deserialize(file); } finally { file.Close(); }
            
			thisLanguageManager.ChangeLanguage(langData.lng);
 			GameObject.Find("GameObject3").AddComponent<lang1>();	
        }
        else
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Create(Application.persistentDataPath + "/lang.dat");
            
            Lang langData = new Lang();
            
			langData.lng = "en";
            bf.Serialize(file, langData);
            file.Close();
            
			thisLanguageManager.ChangeLanguage(langData.lng);
        }
    }
}
[Serializable]
class Lang
{
    public string lng;
}
class LangBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(Lang).FullName)
        {
            return typeof(Lang);
        }
        throw new SerializationException("Unexpected type in lang.dat: " + typeName);
    }
}
