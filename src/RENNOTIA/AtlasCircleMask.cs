/*
 * Copies one sprite out of an atlas into a new standalone texture and shows it on the UITexture on
 * the same object. The sprite is named by a string of two parts split on '|'. The first part is
 * loaded from Resources and set as the replacement of the local UIAtlas. The second part picks the
 * sprite whose pixels are copied. Start applies m_spriteName once, and later calls to
 * SetSpriteName can switch the sprite at run time.
 */
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// for minimap that only show a circle region(circleMask in uatlas)
    /// </summary>
    public class AtlasCircleMask : MonoBehaviour
    {
        /// <summary>
        /// Must split on '|' into exactly two parts: a Resources path, then a sprite name. Any
        /// other count makes SetSpriteName log and return with nothing changed.
        /// </summary>
        public string m_spriteName;

        UIAtlas atlas;
        UITexture uiTexture;
        Texture2D atTex;
        void Awake()
        {
            atlas = gameObject.GetComponent<UIAtlas>();
            uiTexture = gameObject.GetComponent<UITexture>();
            atTex = atlas.texture as Texture2D;
        }
        void Start()
        {
            SetSpriteName(m_spriteName);
        }

        public void OnEnable()
        {

        }

        public void SetSpriteName(string spriteName)
        {
            // Components are fetched again here so the method does not depend on Awake having run
            // first.
            atlas = gameObject.GetComponent<UIAtlas>();
            uiTexture = gameObject.GetComponent<UITexture>();
            atTex = atlas.texture as Texture2D;

            string[] sTemp = spriteName.Split('|');
            if (sTemp.Length != 2)
            {
                LogMgr.UnityLog("���������� : " + spriteName);
                return;
            }
            #region atlas replacement
            // If the load fails, prefab2 stays null and the atlas keeps its current replacement,
            // so the sprite is still looked up in that atlas.
            Object prefab = Resources.Load(sTemp[0]) as GameObject;
            GameObject prefab2 = null;
            if (prefab != null)
            {
                try
                {
                    prefab2 = (GameObject)prefab;
                }
                catch (System.Exception e)
                {
                    LogMgr.UnityError(string.Format("�Ҳ������õ�icon:" + spriteName));
                    LogMgr.UnityError(e.ToString());
                }
            }                       
            if (prefab2 != null)
            {
                UIAtlas temp = prefab2.GetComponent<UIAtlas>();
                atlas.replacement = temp;
                // Read again after the replacement is set, so the pixels come from the newly
                // assigned atlas.
                atTex = atlas.texture as Texture2D;
            }
            else
            {
                LogMgr.UnityError(string.Format(" ����atlasʧ��:" + spriteName));
            }
            #endregion

            m_spriteName = spriteName;
            if (spriteName != null && atlas != null)
            {
                
                UISpriteData spriteData = atlas.GetSprite(sTemp[1]);
                if (spriteData == null)
                {
                    LogMgr.UnityLog("Can not find Circle sprite : " + spriteName);
                    return;
                }
                Texture2D tex = new Texture2D(spriteData.width, spriteData.height, TextureFormat.RGBA32, false, true);
                tex.anisoLevel = 0;
                tex.wrapMode = TextureWrapMode.Clamp;
                tex.filterMode = FilterMode.Trilinear;
                try
                {
                    // The atlas gives y from the top, but GetPixels counts rows from the bottom,
                    // so the row is flipped. For a 512-high texture, a sprite at y 10 with height
                    // 64 is read from row 512 - 10 - 64 = 438. An unreadable texture makes
                    // GetPixels throw; this is caught and logged, and tex is left unfilled.
                    tex.SetPixels(atTex.GetPixels(spriteData.x, atTex.height - spriteData.y - spriteData.height, spriteData.width, spriteData.height));
                }
                catch (System.Exception)
                {
                    LogMgr.UnityError("ͼ��û������ read/write enable!  :" + spriteName);
                }
                tex.Apply();
                
                uiTexture.mainTexture = tex;
            }
        }


    }
}
