/*
 * A collectible album piece placed in the level, identified by AlbumID and Index. If the player
 * already has the piece unlocked, it hides itself at Start. When an object tagged Hero enters its
 * 2D trigger, it records the piece through GameDataManager. It then plays a pickup animation of
 * rising, spinning and dropping back, and hides itself at the end.
 */
using DG.Tweening;
using UnityEngine;

public class AlbumObject : MonoBehaviour
{
    public int AlbumID = 1;
    public int Index = 1;

    void Start()
    {
        // A piece that is already unlocked is removed from the level, so it cannot be picked up
        // again.
        if (ISingleton<UserInfoMgr>.Instance().GetAlbumState(AlbumID, Index).bUnlock)
        {
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Hero")
        {
            ISingleton<GameDataManager>.Instance().SetAlbum(AlbumID, Index);
            // The depth is set before vStart is taken, so the return tween keeps z at -300.
            transform.position = new Vector3(transform.position.x, transform.position.y, -300);
            GameObject goPick = transform.Find("Pick").gameObject;
            GameObject main = transform.gameObject;
            Vector3 vStart = transform.position;
            // It rises 300 units over 0.6 seconds. On completion it returns to vStart over 0.2
            // seconds, then hides both the Pick child and itself.
            var tween = transform.DOMove(transform.position + new Vector3(0, 300, 0), 0.6f);
            tween.OnComplete(() =>
            {
                var tween1 = transform.DOMove(vStart, 0.2f);

                tween1.OnComplete(() =>
                {
                    goPick.SetActive(false);
                    gameObject.SetActive(false);
                });
                
                // A second spin toward Y = 360 over 0.4 seconds, started at the top of the rise;
                // FastBeyond360 lets the rotation go a full turn instead of taking the shortest
                // path.
                main.transform.DORotate(new Vector3(main.transform.eulerAngles.x, 360, main.transform.eulerAngles.z), 0.4f, RotateMode.FastBeyond360);
            });
            main.transform.DORotate(new Vector3(main.transform.eulerAngles.x, 360, main.transform.eulerAngles.z), 0.4f, RotateMode.FastBeyond360);
            goPick.SetActive(true);

            ISingleton<SoundManager>.Instance().PlayAudio("effect_get_prop", false, true);
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {

    }
    void OnTriggerStay2D(Collider2D collider)
    {

    }

}
