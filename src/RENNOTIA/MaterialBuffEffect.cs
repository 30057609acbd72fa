/*
 * Tints or re-shades the owning actor's materials while the buff lasts, and skips actors whose
 * MonsterObject is flagged as a tower. OnEnter applies either a color or a shader value to the
 * materials named by stringParam1. It then listens for the shader event, so OnWorking can re-apply
 * the same setting whenever that event names the owner's game object. OnExit stops listening and
 * has the owner restore its shader.
 */
using UnityEngine;

using Configs;

namespace RENNOTIA
{
    public class MaterialBuffEffect : BuffEffect
    {
        /// <summary>
        /// Set in OnEnter. OnExit reads it without a null check, so OnEnter must run first.
        /// </summary>
        GameObject ownerObj;
        #region BuffEffect members
        public MaterialBuffEffect () { }

        public override void Init (skillBuffEffect desc, ActorBase _owner, ActorBase _giver)
        {
            base.Init (desc, _owner, _giver);

            // Nulls are replaced with empty strings so the IndexOf calls in OnEnter and OnWorking
            // have a string to search.
            if (effectDesc.stringParam1 == null)
            {
                effectDesc.stringParam1 = string.Empty;
            }
            if (effectDesc.stringParam2 == null)
            {
                effectDesc.stringParam2 = string.Empty;
            }
        }

        public override void OnEnter (Buff _ownerBuff)
        {
            base.OnEnter (_ownerBuff);

            ownerObj = owner.gameObject;
            // 塔的特殊处理
            MonsterObject monster_object = ownerObj.GetComponent<MonsterObject>();
            // Towers return before anything is applied or any listener is added, so OnExit and
            // OnWorking skip them as well.
            if (monster_object && monster_object.m_bIsTower)
            {
                return;
            }

            // A stringParam2 containing "Color" selects the color path, which divides fParam[0]
            // through fParam[3] by 255 for red, green, blue and alpha. Otherwise only fParam[0] is
            // passed as the shader value.
            if (effectDesc.stringParam2.IndexOf("Color") != -1)
            {
                Color color = new Color(effectDesc.fParam[0] / 255, effectDesc.fParam[1] / 255, effectDesc.fParam[2] / 255, effectDesc.fParam[3] / 255);
                owner.mainActorObject.SetMaterialColor(effectDesc.stringParam1, effectDesc.stringParam2, color);
            }
            else
            {
                owner.mainActorObject.SetMaterialShader(effectDesc.stringParam1, effectDesc.stringParam2, effectDesc.fParam[0]);
            }

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_EVENT_SHADER, OnWorking);
        }

        public override void OnExit ()
        {
            // 塔的特殊处理
            MonsterObject monster_object = ownerObj.GetComponent<MonsterObject>();
            // For towers this return also skips base.OnExit, which matches the early return in
            // OnEnter.
            if (monster_object && monster_object.m_bIsTower)
            {
                return;
            }

            base.OnExit ();
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_EVENT_SHADER, OnWorking);

            owner.RecoverShader();
        }

        public void OnWorking(GameEvent ge , EventParameter paramter)
        {
            // 塔的特殊处理
            if (ownerObj)
            {
                MonsterObject monster_object = ownerObj.GetComponent<MonsterObject>();
                if (monster_object && monster_object.m_bIsTower)
                {
                    return;
                }
            }

            // Shader events for any other game object are ignored.
            if ((GameObject)paramter.goParameter != ownerObj)
            {
                return;
            }

            if (effectDesc.stringParam2.IndexOf("Color") != -1)
            {
                Color color = new Color(effectDesc.fParam[0]/255 , effectDesc.fParam[1]/255 , effectDesc.fParam[2]/255 , effectDesc.fParam[3]/255);
                owner.mainActorObject.SetMaterialColor(effectDesc.stringParam1 , effectDesc.stringParam2 , color);
            }
            else
            {
                owner.mainActorObject.SetMaterialShader(effectDesc.stringParam1, effectDesc.stringParam2, effectDesc.fParam[0]);
            }
        }

        #endregion BuffEffect members
    }
}//namespace RENNOTIA
