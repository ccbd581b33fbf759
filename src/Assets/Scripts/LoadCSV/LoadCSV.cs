/*
 * Loads the Resources text asset named csv at Start and splits its text on each '|' into data.
 */
using UnityEngine;

public class LoadCSV : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        readCSV();
    }

    public string[] data;
    void readCSV()
    {
       TextAsset binAsset = Resources.Load("csv", typeof(TextAsset)) as TextAsset;//GetText csv文件  
        data = binAsset.text.Split(new char[] { '|' });
    }
}
