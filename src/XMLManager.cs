/*
 * Reads and writes objects as XML with XmlSerializer. The sources are a file in a
 * platform-specific external folder, a Resources TextAsset, or an AssetBundle. Two checks report
 * whether a named element occurs in a document. Every external-file method passes its name through
 * PathForExternalFile, which works out the folder on its first call and caches it.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public static class XMLManager
{
    /// <summary>
    /// Null until the first PathForExternalFile call. After that it holds the resolved folder for
    /// the rest of the run.
    /// </summary>
    static string ExternalFilePath = null;
    
    /// <summary>
    /// Returns false when the file does not exist. ReadToFollowing scans forward in document order
    /// and stops at the first element with that name, at any depth.
    /// </summary>
    public static bool CheckXMLElementByExternalPath(string loadFilePath, string elementName)
    {
        bool bFounded = false;

        loadFilePath = PathForExternalFile(loadFilePath);
        
        if (System.IO.File.Exists(loadFilePath))
        {
            using (FileStream fs = new FileStream(loadFilePath, FileMode.Open))
            {
                XmlReader xmlReader = XmlReader.Create(fs);
                bFounded = xmlReader.ReadToFollowing(elementName);
            }
        }

        return bFounded;
    }

    /// <summary>
    /// The found flag is returned as a boxed bool typed as object. A Resources asset that is
    /// missing or is not a TextAsset gives false.
    /// </summary>
    public static object CheckXMLElementByInternalPath(string loadFilePath, string elementName)
    {
        bool bFounded = false;

        TextAsset loadAsset = Resources.Load(loadFilePath) as TextAsset;

        if (loadAsset)
        {
            StringReader targetFile = new StringReader(loadAsset.ToString());
            XmlReader xmlReader = XmlReader.Create(targetFile);
            bFounded = xmlReader.ReadToFollowing(elementName);
            targetFile.Close();
        }

        return bFounded;
    }

    /// <summary>
    /// Returns null when the file is absent. Otherwise it returns an object of loadDataType, which
    /// the caller casts.
    /// </summary>
    public static object LoadDataByExternalPath(string loadFilePath, Type loadDataType)
    {
        object loadData = null;

        loadFilePath = PathForExternalFile(loadFilePath);

        if (File.Exists(loadFilePath))
        {
            using (FileStream fs = new FileStream(loadFilePath, FileMode.Open))
            {
                XmlSerializer loadSerializer = new XmlSerializer(loadDataType);
                loadData = loadSerializer.Deserialize(fs);
            }
        }

        return loadData;
    }

    public static object LoadDataByInternalPath(string loadFilePath, Type loadDataType)
    {
        object loadData = null;

        TextAsset loadAsset = Resources.Load(loadFilePath) as TextAsset;

        if (loadAsset)
        {
            StringReader targetFile = new StringReader(loadAsset.ToString());
            XmlSerializer loadSerializer = new XmlSerializer(loadDataType);
            loadData = loadSerializer.Deserialize(targetFile);
            targetFile.Close();
        }

        return loadData;
    }

    public static object LoadDataByAssetBundle(AssetBundle bundle, Type loadDataType)
    {
        object loadData = null;

        // Always loads the asset named stagedata.xml, whatever type the caller asks for.
        TextAsset loadAsset = (TextAsset)bundle.LoadAsset("stagedata.xml", typeof(TextAsset));

        if (loadAsset)
        {
            XmlSerializer loadSerializer = new XmlSerializer(loadDataType);

            StringReader targetFile = new StringReader(loadAsset.ToString());
            loadData = loadSerializer.Deserialize(targetFile);
            targetFile.Close();
        }

        return loadData;
    }

    /// <summary>
    /// Uses the runtime type of saveData, so a null argument throws before any file is touched. The
    /// file is created or overwritten as indented UTF-8.
    /// </summary>
    public static void SaveData(string saveFilePath, object saveData)
    {
        XmlSerializer saveSerializer = new XmlSerializer(saveData.GetType());
        using (XmlTextWriter saveWriter = new XmlTextWriter(PathForExternalFile(saveFilePath), System.Text.Encoding.UTF8))
        {
            saveWriter.Formatting = System.Xml.Formatting.Indented;

            saveSerializer.Serialize(saveWriter, saveData);
        }
    }

    /// <summary>
    /// Android and iOS use persistentDataPath. Other platforms use the parent of dataPath, cutting
    /// at the last slash, so "/Game/Game_Data" becomes "/Game".
    /// </summary>
    public static string PathForExternalFile(string filename)
    {
        if (ExternalFilePath != null)
            return Path.Combine(ExternalFilePath, filename);


        if (Application.platform == RuntimePlatform.Android)
        {
            ExternalFilePath = Application.persistentDataPath;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ExternalFilePath = Application.persistentDataPath;
        }
        else
        {
            ExternalFilePath = Application.dataPath;
            ExternalFilePath = ExternalFilePath.Substring(0, ExternalFilePath.LastIndexOf('/'));
        }

        return Path.Combine(ExternalFilePath, filename);
    }
}
