/*
 * Static helpers that grab part of the screen into a texture, write bytes to a file and load an
 * image file back into a texture.
 */
using System.IO;
using UnityEngine;

namespace Dranovex.CalvoRo
{
    public static class Tools
    {
        /// <summary>
        /// 截取屏幕上rect区域的图像
        /// </summary>
        public static Texture2D CaptureScreenshot(Rect rect)
        {
            // Width and height are truncated to int, so a 100.6 by 50.9 rect gives a 100 by 50
            // texture with no alpha; ReadPixels copies from the active render target, so the
            // result depends on when in the frame this runs.
            Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            screenShot.ReadPixels(rect, 0, 0);
            screenShot.Apply();
            return screenShot;
        }

        /// <summary>
        /// 把数据写入folder/name，文件夹不存在时创建
        /// </summary>
        public static void SaveToDisk(byte[] bytes, string folder, string name)
        {
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // Joins the parts with a forward slash and overwrites any existing file of that name.
            File.WriteAllBytes(folder + "/" + name, bytes);
        }

        /// <summary>
        /// 读取本地图片文件，生成Texture2D
        /// </summary>
        public static Texture2D ReadOnDisk(string path, TextureFormat format)
        {
            byte[] bytes = File.ReadAllBytes(path);
            // The 2 by 2 size is only a starting size; LoadImage resizes the texture to the
            // decoded image.
            Texture2D texture = new Texture2D(2, 2, format, false);
            texture.LoadImage(bytes);
            return texture;
        }
    }
}
