/*
 * Fills a 9-slot album page from the player's album state and the given atlas. When it is flagged
 * as the right half, its children show pieces 10 to 18 instead of 1 to 9, so two of these objects
 * can show an 18-piece album. Unlocked pieces get their sprite, a localized caption and an unread
 * marker. Locked ones are hidden, and unread pieces are written back to UserInfoMgr once shown.
 */
using UnityEngine;

public class AlbumItem9 : MonoBehaviour
{
    bool _bRightAlbum;

    /// <summary>
    /// Must be called before SetData, because SetData reads the flag to choose the piece numbers.
    /// </summary>
    public void SetRightAlbum(bool bRight)
    {
        _bRightAlbum = bRight;
    }

    public void SetData(int nIndex, UIAtlas atlas)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // On the right half, child 0 maps to piece 10 and child 8 maps to piece 18.
            int nRealIndex = _bRightAlbum ? (i + 1 + 9) : (i + 1);
            if (ISingleton<UserInfoMgr>.Instance().GetAlbumState(nIndex, nRealIndex).bUnlock)
            {
                transform.GetChild(i).gameObject.SetActive(true);
                transform.GetChild(i).GetComponent<UISprite>().atlas = atlas;
                transform.GetChild(i).GetComponent<UISprite>().spriteName = _bRightAlbum ? ("Album" + nIndex + "_" + (nRealIndex)) : ("Album" + nIndex + "_" + (nRealIndex));
                // Expects each piece object's first child to carry a UILabel for the caption.
                transform.GetChild(i).GetChild(0).GetComponent<UILabel>().text= ISingleton<LocalizationMgr>.Instance().GetString("AlbumPanel_text1");
                Transform t = transform.GetChild(i).transform.FindChild("labNew");
                bool bRead = ISingleton<UserInfoMgr>.Instance().GetAlbumState(nIndex, nRealIndex).bRead;
                if (t != null)
                {
                    t.gameObject.SetActive(!bRead);
                }

                // The write is done only for pieces still unread, after their "new" marker was
                // shown.
                if (bRead == false)
                {
                    ISingleton<UserInfoMgr>.Instance().SetAlbumState(nIndex, nRealIndex,true,true);
                }
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        gameObject.SetActive(true);
    }
}
