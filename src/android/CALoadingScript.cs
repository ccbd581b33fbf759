/*
 * Keeps one persistent loading object: Instance creates a GameObject with this component on first
 * use, and Awake adds a hidden child that ShowLoading turns on and off.
 */
using UnityEngine;

namespace Dranovex.CalvoRo
{
    /// <summary>
    /// CalvoRo的加载页面：场景里没有时，第一次使用时自己创建
    /// </summary>
    public sealed class CALoadingScript : MonoBehaviour
    {
        static CALoadingScript _instance;

        public static CALoadingScript Instance
        {
            get
            {
                // Unity's null check also treats a destroyed instance as null, so a new one is
                // made; AddComponent runs Awake at once, so loadingLayer exists before Instance
                // returns.
                if (_instance == null)
                {
                    var obj = new GameObject("CALoadingScript");
                    _instance = obj.AddComponent<CALoadingScript>();
                    DontDestroyOnLoad(obj);
                }
                return _instance;
            }
        }

        /// <summary>
        /// 加载页面，本物体的子物体，本物体一直保持激活
        /// </summary>
        public GameObject loadingLayer;

        void Awake()
        {
            // A copy placed in a scene also takes the singleton slot here.
            _instance = this;
            loadingLayer = new GameObject("CALoading");
            loadingLayer.transform.SetParent(transform);
            loadingLayer.SetActive(false);
        }

        public void ShowLoading(bool isShow)
        {
            loadingLayer.SetActive(isShow);
        }
    }
}
