/*
 * Turns character messages broadcast through Messenger into effects mounted on the character. Each
 * handler gets the character's root object and looks up an effect id in the hero's or enemy's
 * Model.effectFXs under an OperationStateCode. It then plays the effect with PlayEffect or removes
 * it with ReleaseEffect. Every live effect is kept as an FX record in fxLists, keyed by root
 * transform and id, and Update adds frame time to each record and destroys those whose time is up.
 * Initialize subscribes the handlers and Release unsubscribes them and destroys the remaining
 * instances, so the two lists of calls must stay in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace GALNELOR
{
    public class EffectManager : MonoSingleton<EffectManager>
    {
        /// <summary>
        /// Live effect records. Lookups by root and id take the first match, so duplicates for one
        /// root and id can exist and are released one at a time.
        /// </summary>
        protected readonly List<FX> fxLists = new List<FX>();
        /// <summary>
        /// Scratch list for Update. Expired records are gathered here first and removed afterwards,
        /// because removing from fxLists inside its own index loop would skip the entry after each
        /// removal. It is cleared at the end of every Update.
        /// </summary>
        protected readonly List<FX> fxTmps = new List<FX>(5);

        /// <summary>
        /// An active entry for this root and id is destroyed and removed, and
        /// true is returned. Missing or inactive entries give false and are left in place. Only the
        /// first match is handled.
        /// </summary>
        protected bool ReleaseIfActive(GameObject target, int fxId)
        {
            var root = target.transform;
            var index = this.fxLists.FindIndex((fx) => fx.Root == root && fx.Id == fxId);
            if (index > -1 && this.fxLists[index].Instance.activeSelf)
            {
                // The instance is placed again at its stored offset times the root's x scale. The
                // whole vector is multiplied, so offset (2,1,0) with scale x -1 gives (-2,-1,0).
                this.fxLists[index].InsTransform.localPosition = fxLists[index].Offset * root.localScale.x;
                // Only a scale of exactly -1 turns the effect 180 degrees about y; any other
                // value, including -2, resets it to zero rotation.
                if (root.localScale.x == -1)
                {
                    this.fxLists[index].InsTransform.localEulerAngles = new Vector3(0, 180, 0);
                }
                else
                {
                    this.fxLists[index].InsTransform.localEulerAngles = Vector3.zero;
                }

                ReleaseEffect(this.fxLists[index]);
                return true;
            }
            return false;
        }

        protected override void Initialize()
        {
            // Each subscription here has a matching RemoveListener in Release with the same
            // delegate and message name. A handler added without its removal keeps receiving
            // messages after this manager is released.
            Messenger.AddListener<GameObject>(OnStartMoveFx, AnimatorEventModule.OnCharacterMoveStart);
            Messenger.AddListener<GameObject>(OnStartAttackFx, AnimatorEventModule.OnCharacterAttackStart);
            Messenger.AddListener<GameObject>(OnStartIdle, AnimatorEventModule.OnCharacterStartIdle);
            Messenger.AddListener<GameObject>(OnStartJump, AnimatorEventModule.OnCharacterStartJump);
            Messenger.AddListener<GameObject>(OnStartHit, AnimatorEventModule.OnCharacterHitStart);
            Messenger.AddListener<GameObject, bool>(OnVertigo, AnimatorEventModule.OnVertigotStart);
            Messenger.AddListener<GameObject>(OnJumpAttack, AnimatorEventModule.OnCharacterJumpAttack);
            Messenger.AddListener<GameObject>(OnMoveAttack, AnimatorEventModule.OnCharacterMoveAttack);
            Messenger.AddListener<GameObject>(OnChangeActor, AnimatorEventModule.OnCharacterChange);
            Messenger.AddListener<GameObject, int>(OnStartSkill, AnimatorEventModule.OnCharacterSkillStart);
            Messenger.AddListener<GameObject, GameObject, OperationStateCode>(OnAttackResponse, AnimatorEventModule.OnCharacterAttackResponse);
            base.Initialize();
        }

        void OnAttackResponse(GameObject src, GameObject target, OperationStateCode skillCode)
        {
            // The hero is taken from the source first, and from the target only if the source is
            // not a hero; if neither is, no effect plays.
            var so = ISingleton<GameObjectManager>.Instance().GetBaseObject(src);
            var to = ISingleton<GameObjectManager>.Instance().GetBaseObject(target);
            HeroObject ho = null;
            if (so is HeroObject)
            {
                ho = so as HeroObject;
            }
            else if (to is HeroObject)
            {
                ho = to as HeroObject;
            }
            if (ho == null)
            {
                return;
            }

            int fxId = 0;
            // The effect id is looked up by the code passed in, and the effect is mounted on the
            // target even when the hero found is the source.
            if (ho.Model.effectFXs.TryGetValue(skillCode, out fxId))
            {
                PlayEffect(fxId, target);
            }

        }

        void OnStartSkill(GameObject character, int skillId)
        {
        }

        /// <summary>
        /// Any running move effect is removed first. A hero with a Model takes precedence, and the
        /// enemy table is tried only when no such hero is found; both use the ScAttackHit entry.
        /// </summary>
        void OnStartHit(GameObject character)
        {
            StopMoveEffect(character);
            int fxId = 0;
            HeroObject ho = ISingleton<GameObjectManager>.Instance().GetHeroObject(character);
            if (ho != null && ho.Model != null)
            {
                if (ho.Model.effectFXs.TryGetValue(OperationStateCode.ScAttackHit, out fxId))
                {
                    PlayEffect(fxId, character);
                }
            }
            else
            {
                var eo=ISingleton<GameObjectManager>.Instance().GetEnemyObject(character);
                if (eo != null && eo.Model != null && eo.Model.effectFXs.TryGetValue(OperationStateCode.ScAttackHit, out fxId))
                {
                    PlayEffect(fxId, character);
                }
            }
        }

        /// <summary>
        /// stop chooses between removing the ScVertigo effect and playing it. The message always
        /// carries an explicit value, so the default here does not apply to broadcasts.
        /// </summary>
        void OnVertigo(GameObject character, bool stop = false)
        {
            StopMoveEffect(character);
            int fxId = 0;
            HeroObject ho = ISingleton<GameObjectManager>.Instance().GetHeroObject(character);
            if (ho != null && ho.Model != null)
            {
                if (ho.Model.effectFXs.TryGetValue(OperationStateCode.ScVertigo, out fxId))
                {
                    if (stop)
                    {
                        ReleaseEffect(character, fxId);
                    }
                    else
                    {
                        PlayEffect(fxId, character);
                    }
                }
            }
            else
            {
                var eo = ISingleton<GameObjectManager>.Instance().GetEnemyObject(character);
                if (eo != null && eo.Model != null && eo.Model.effectFXs.TryGetValue(OperationStateCode.ScVertigo, out fxId))
                {
                    if (stop)
                    {
                        ReleaseEffect(character, fxId);
                    }
                    else
                    {
                        PlayEffect(fxId, character);
                    }
                }
            }
        }

        void OnStartJump(GameObject character)
        {
            StopMoveEffect(character);
        }

        /// <summary>
        /// Jump attack, move attack and actor change effects are looked up for heroes only; for
        /// enemies these handlers just stop the move effect.
        /// </summary>
        void OnJumpAttack(GameObject character)
        {
            StopMoveEffect(character);
            HeroObject ho = ISingleton<GameObjectManager>.Instance().GetHeroObject(character);
            if (ho == null || ho.Model == null)
            {
                return;
            }
            int fxId = 0;
            if (ho.Model.effectFXs.TryGetValue(OperationStateCode.ScJumpAttack, out fxId))
            {
                PlayEffect(fxId, character);
            }
        }

        void OnMoveAttack(GameObject character)
        {
            //攻击停止移动
            StopMoveEffect(character);

            HeroObject ho = ISingleton<GameObjectManager>.Instance().GetHeroObject(character);
            if (ho == null || ho.Model == null)
            {
                return;
            }
            int fxId = 0;
            if (ho.Model.effectFXs.TryGetValue(OperationStateCode.ScMoveAttack, out fxId))
            {
                PlayEffect(fxId, character);
            }
        }

        void OnChangeActor(GameObject character)
        {
            StopMoveEffect(character);
            HeroObject ho = ISingleton<GameObjectManager>.Instance().GetHeroObject(character);
            if (ho == null || ho.Model == null)
            {
                return;
            }

            int fxId = 0;
            if (ho.Model.effectFXs.TryGetValue(OperationStateCode.ScChangeActor, out fxId))
            {
                PlayEffect(fxId, character);
            }
        }

        /// <summary>
        /// Idle, like jump, only ends the move effect; nothing new is played.
        /// </summary>
        void OnStartIdle(GameObject character)
        {
            StopMoveEffect(character);
        }

        /// <summary>
        /// Uses the same hero-then-enemy lookup as OnStartHit, with the ScAttack entry and without
        /// stopping the move effect first.
        /// </summary>
        void OnStartAttackFx(GameObject character)
        {
            int fxId = 0;
            HeroObject ho = ISingleton<GameObjectManager>.Instance().GetHeroObject(character);
            if (ho != null && ho.Model != null)
            {
                if (ho.Model.effectFXs.TryGetValue(OperationStateCode.ScAttack, out fxId))
                {
                    PlayEffect(fxId, character);
                }
            }
            else
            {
                var eo = ISingleton<GameObjectManager>.Instance().GetEnemyObject(character);
                if (eo != null && eo.Model != null && eo.Model.effectFXs.TryGetValue(OperationStateCode.ScAttack, out fxId))
                {
                    PlayEffect(fxId, character);
                }
            }
        }

        /// <summary>
        /// Plays the ScMove effect that StopMoveEffect later removes. Both must use the same code,
        /// or the record is not found again.
        /// </summary>
        void OnStartMoveFx(GameObject character)
        {
            int fxId = 0;
            HeroObject ho = ISingleton<GameObjectManager>.Instance().GetHeroObject(character);
            if (ho != null && ho.Model != null)
            {
                if (ho.Model.effectFXs.TryGetValue(OperationStateCode.ScMove, out fxId))
                {
                    PlayEffect(fxId, character);
                }
            }
            else
            {
                var eo = ISingleton<GameObjectManager>.Instance().GetEnemyObject(character);
                if (eo != null && eo.Model != null && eo.Model.effectFXs.TryGetValue(OperationStateCode.ScMove, out fxId))
                {
                    PlayEffect(fxId, character);
                }
            }
        }

        /// <summary>
        /// Removes the first record for this root and the ScMove id, whether it is active or not;
        /// with no record, nothing happens.
        /// </summary>
        public void StopMoveEffect(GameObject character)
        {
            int fxId = 0;
            HeroObject ho = ISingleton<GameObjectManager>.Instance().GetHeroObject(character);
            if (ho != null && ho.Model != null)//如果是英雄的特效
            {
                if (ho.Model.effectFXs.TryGetValue(OperationStateCode.ScMove, out fxId))
                {
                    ReleaseEffect(character, fxId);
                }
            }
            else
            {
                var eo = ISingleton<GameObjectManager>.Instance().GetEnemyObject(character);
                if (eo != null && eo.Model != null && eo.Model.effectFXs.TryGetValue(OperationStateCode.ScMove, out fxId))
                {
                    ReleaseEffect(character, fxId);
                }
            }
        }

        public override void Release()
        {
            // DestroyImmediate removes the instances now rather than at the end of the frame,
            // before the list is cleared and the listeners are removed.
            for (int i = 0; i < this.fxLists.Count; i++)
            {
                UnityEngine.Object.DestroyImmediate(fxLists[i].Instance);
            }
            this.fxLists.Clear();
            Messenger.RemoveListener<GameObject>(OnStartMoveFx, AnimatorEventModule.OnCharacterMoveStart);
            Messenger.RemoveListener<GameObject>(OnStartAttackFx, AnimatorEventModule.OnCharacterAttackStart);
            Messenger.RemoveListener<GameObject>(OnStartIdle, AnimatorEventModule.OnCharacterStartIdle);
            Messenger.RemoveListener<GameObject>(OnStartJump, AnimatorEventModule.OnCharacterStartJump);
            Messenger.RemoveListener<GameObject>(OnStartHit, AnimatorEventModule.OnCharacterHitStart);
            Messenger.RemoveListener<GameObject, bool>(OnVertigo, AnimatorEventModule.OnVertigotStart);
            Messenger.RemoveListener<GameObject, int>(OnStartSkill, AnimatorEventModule.OnCharacterSkillStart);
            Messenger.RemoveListener<GameObject>(OnJumpAttack, AnimatorEventModule.OnCharacterJumpAttack);
            Messenger.RemoveListener<GameObject>(OnMoveAttack, AnimatorEventModule.OnCharacterMoveAttack);
            Messenger.RemoveListener<GameObject>(OnChangeActor, AnimatorEventModule.OnCharacterChange);
            Messenger.RemoveListener<GameObject, GameObject, OperationStateCode>(OnAttackResponse, AnimatorEventModule.OnCharacterAttackResponse);
            base.Release();
        }
        /// <summary>
        /// An active effect with the same id on this root is destroyed first, so a new play
        /// restarts rather than stacks. An inactive one stays in the list beside the new record.
        /// </summary>
        public void PlayEffect(int fxId, GameObject root)
        {
            {   //播放特效前先隐藏。
                this.ReleaseIfActive(root, fxId);
            }

            // Unknown ids and prefabs that cannot be loaded end the call with no record added; a
            // missing prefab is also logged.
            var fxConfig = ISingleton<EffectConfig>.Instance().GetEffectByItemID(fxId);
            if (fxConfig == null)
            {
                return;
            }
            var effect = ISingleton<GameResourceManager>.Instance().GetEffectResource(fxConfig.PrefabName);
            if (effect == null)
            {
                Logger.e(string.Format("没有找到特效资源{0}", fxConfig.PrefabName));
                return;
            }
            var fxObject = UnityEngine.Object.Instantiate(effect) as GameObject;
            MountPointHelper.MountModelToPoint(root.transform, fxObject.transform, fxConfig.MountName, fxConfig.MountPosition);

            FX fx = new FX(root.transform, fxObject, fxConfig);
            {
                // For these listed ids, the local z that mounting produced is replaced with -800,
                // while x and y are kept.
                if (fxId == 7008 || fxId == 7011 || fxId == 7004 || fxId == 8402 || fxId == 8308)
                {
                    var lp = fxObject.transform.localPosition;
                    fxObject.transform.localPosition = new Vector3(lp.x, lp.y, -800);
                }
            }
            this.fxLists.Add(fx);
        }

        /// <summary>
        /// Plays an effect on the character named by its config rather than on a given root. If an
        /// active one with that id is already there, it is destroyed and nothing new is created, so
        /// two calls in a row turn the effect off again. This path sets no z.
        /// </summary>
        public void PlayEffect(int fxId)
        {
            var fxConfig = ISingleton<EffectConfig>.Instance().GetEffectByItemID(fxId);
            if (fxConfig == null)
            {
                return;
            }
            var root = ISingleton<GameObjectManager>.Instance().FindGameObjectWithId(fxConfig.CharacterId);
            if (root == null)
            {
                return;
            }
            if (ReleaseIfActive(root, fxId))
            {
                return;
            }

            var effect = ISingleton<GameResourceManager>.Instance().GetEffectResource(fxConfig.PrefabName);
            if (effect == null)
            {
                Logger.e(string.Format("没有找到特效资源{0}", fxConfig.PrefabName));
                return;
            }
            var fxObject = UnityEngine.Object.Instantiate(effect) as GameObject;
            MountPointHelper.MountModelToPoint(root.transform, fxObject.transform, fxConfig.MountName, fxConfig.MountPosition);

            FX fx = new FX(root.transform, fxObject, fxConfig);
            this.fxLists.Add(fx);
        }

        /// <summary>
        /// Only the first record for this root and id is destroyed and removed; further duplicates
        /// stay.
        /// </summary>
        public void ReleaseEffect(GameObject character, int fxId)
        {
            var index = this.fxLists.FindIndex((fx) => fx.Root == character.transform && fx.Id == fxId);
            if (index > -1)
            {
                UnityEngine.Object.Destroy(fxLists[index].Instance);
                this.fxLists.RemoveAt(index);
            }
        }

        public void ReleaseEffect(GameObject instance)
        {
            // Records are collected in a separate list and removed after the loop, so removing
            // does not shift the indices still being walked. Every record holding this instance is
            // released.
            var matches = new List<FX>();
            for (int i = 0; i < this.fxLists.Count; i++)
            {
                if (fxLists[i].Instance == instance)
                {
                    UnityEngine.Object.Destroy(fxLists[i].Instance);
                    matches.Add(fxLists[i]);
                }
            }
            for (int j = 0; j < matches.Count; j++)
            {
                this.fxLists.Remove(matches[j]);
            }
        }

        /// <summary>
        /// Matches by reference and removes every occurrence of fx.
        /// </summary>
        public void ReleaseEffect(FX fx)
        {
            var matches = new List<FX>();
            for (int i = 0; i < this.fxLists.Count; i++)
            {
                if (fxLists[i] == fx)
                {
                    UnityEngine.Object.Destroy(fxLists[i].Instance);
                    matches.Add(fxLists[i]);
                }
            }
            for (int j = 0; j < matches.Count; j++)
            {
                this.fxLists.Remove(matches[j]);
            }
        }

        void Update()
        {
            // Time is counted per record. An effect with EndTime 1.5 is removed on the first frame
            // its summed delta times reach 1.5, about 90 frames at 60 frames per second.
            for (int i = 0; i < this.fxLists.Count; i++)
            {
                var fxInstance = this.fxLists[i];
                fxInstance.PassTime += Time.deltaTime;
                if (fxInstance.IsTimeEnd())
                {
                    this.fxTmps.Add(fxInstance);
                }
            }

            // Removal happens after the loop over fxLists for the same index reason as in
            // ReleaseEffect. Records whose instance was already destroyed elsewhere are dropped
            // here too.
            for (int i = 0; i < this.fxTmps.Count; i++)
            {
                this.fxLists.Remove(fxTmps[i]);
                UnityEngine.Object.Destroy(this.fxTmps[i].Instance);
            }
            this.fxTmps.Clear();
        }
    }

    /// <summary>
    /// Tracks one spawned effect: the root it is attached to, its config id, and the time counted
    /// against its EndTime.
    /// </summary>
    public class FX
    {
        public GameObject Instance;
        public Transform InsTransform;//特效实例Transform
        public Transform Root;

        public int Id;

        public float PassTime;
        public float EndTime;

        public Vector3 Offset;

        public FX(Transform root, GameObject target, EffectModel config)
        {
            this.Root = root;
            this.Instance = target;
            this.InsTransform = this.Instance.transform;
            this.PassTime = 0;
            this.EndTime = config.EndTime;
            this.Id = config.Id;
            // MountPosition is kept so ReleaseIfActive can place the effect again, scaled by the root's
            // x.
            this.Offset = config.MountPosition;
        }

        /// <summary>
        /// A destroyed or missing instance counts as ended, since Unity objects compare equal to
        /// null after Destroy. An EndTime of 0 means the effect never ends by time and stays until
        /// released. For example, EndTime 2 and PassTime 2.01 gives true.
        /// </summary>
        public bool IsTimeEnd()
        {
            if (this.Instance == null)
            {
                return true;
            }
            if (this.EndTime == 0)
            {
                return false;
            }
            if (this.PassTime >= this.EndTime)
            {
                return true;
            }
            return false;
        }
    }
}
