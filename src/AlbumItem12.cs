/*
 * Fills a 12-slot album page: child i of this object stands for piece i+1 of the album given to
 * SetData. Unlocked pieces get their sprite from the given atlas and a "new" marker while they are
 * unread. Locked pieces are hidden. Showing an unread piece also writes its state back to
 * UserInfoMgr.
 */
using UnityEngine;

public class AlbumItem12 : MonoBehaviour
{

    public void SetData(int nIndex,UIAtlas atlas)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // The child index is zero-based and piece numbers are one-based, so child 0 shows
            // piece 1.
            if (ISingleton<UserInfoMgr>.Instance().GetAlbumState(nIndex,i+1).bUnlock)
            {
                transform.GetChild(i).gameObject.SetActive(true);
                transform.GetChild(i).GetComponent<UISprite>().atlas = atlas;
                // For album 3, child 0, the sprite name is "Album3_1".
                transform.GetChild(i).GetComponent<UISprite>().spriteName = "Album" + nIndex + "_" + (i + 1);
                Transform t = transform.GetChild(i).transform.FindChild("labNew");
                bool bRead = ISingleton<UserInfoMgr>.Instance().GetAlbumState(nIndex, i + 1).bRead;
                if (t != null)
                {
                    t.gameObject.SetActive(!bRead);
                }

                // The write happens only when the piece was unread, after the marker has already
                // been set for this view.
                if (bRead == false)
                {
                    ISingleton<UserInfoMgr>.Instance().SetAlbumState(nIndex, i + 1, true, true);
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
