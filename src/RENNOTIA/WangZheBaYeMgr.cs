/*
 * Runs one challenge fight. setChallengeID stores the challenge record id, and LoadTarget
 * subscribes to monster deaths and spawns that record's creature. Once the game manager reports
 * every monster dead, the completion message goes to the server. m_lastFightID doubles as the
 * in-fight flag: isInWangZheBaYe tests it for a positive value, and leaving the dungeon resets it
 * to -1 and drops the death listener.
 */
using System.Collections;
using System.Collections.Generic;
using Configs;
using UnityEngine;

namespace RENNOTIA
{
    public class WangZheBaYeMgr : MonoBehaviour
    {

        int m_creatureID;
        public int CreatureID
        {
            get { return m_creatureID; }
            set { m_creatureID = value; }
        }
        public List<GameObject> playerList;

        void Start()
        {
            // The exit listener stays registered for the object's lifetime; only the monster-death
            // listener is added and removed per fight.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_exit, OnExitFuBen);
        }

        void OnExitFuBen(GameEvent e, EventParameter para)
        {
            m_lastFightID = -1;
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MONSTER_DEATH, OnMonsterDeath);
        }
        public int m_lastFightID;

        public TeamType LastTeamType { get; set; }

        public bool isInWangZheBaYe()
        {

            // Ids of 0 or below, including the -1 set on exit, count as not being in the
            // challenge.
            return m_lastFightID > 0;
        }

        internal void LoadTarget()
        {
            // Removing before adding means a repeated LoadTarget leaves one registration of
            // OnMonsterDeath rather than two.
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MONSTER_DEATH, OnMonsterDeath);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MONSTER_DEATH, OnMonsterDeath);

            SpawnActor();
        }

        void OnMonsterDeath(GameEvent e, EventParameter para)
        {

            if (CoreEntry.gGameMgr.IsMonsterAllDeath())
            {
                // Unsubscribing first means later death events can't trigger a second completion
                // message.
                CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MONSTER_DEATH, OnMonsterDeath);
                StartCoroutine(sendCompleteFubenMsg());
            }
        }

        private IEnumerator sendCompleteFubenMsg()
        {
            // Sends on the coroutine's first step; the one-second wait comes afterwards and delays
            // nothing that follows.
            NetLogicGame.Instance.sendCompleteFubenTarget((ushort)MainRole.Instance.mapid, 0, 1);
            yield return new WaitForSeconds(1.0f);
        }

        private bool SpawnActor()
        {
            // Reads m_lastFightID, so setChallengeID must run before LoadTarget; an unknown id
            // spawns nothing and returns false.
            Configs.WangzhebayeChallenge data = Configs.CsvLoader.GetRecordWangzhebayeChallenge(m_lastFightID);
            if (data == null)
            {

                return false;

            }
            Configs.CreatureDesc creatureDesc = Configs.CsvLoader.GetRecordCreatureDesc(data.creatureID);
            Configs.CreatureDisplayDesc displayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(data.creatureID);

            if (displayDesc == null)
            {

                return false;

            }

            SpawnPlayer[] spawnDataArr = CoreEntry.gGameDBMgr.GetSpawnChallengePlayerPos();

            //  spawn  model
            if (data != null)
            {
                // Reuses a pooled object for the creature id when there is one, otherwise
                // instantiates the display record's model.
                GameObject actorObj = CoreEntry.gObjPoolMgr.ObtainObject(data.creatureID);
                if (actorObj == null)
                {
                    actorObj = (GameObject)(GameObject.Instantiate(CoreEntry.gResLoader.LoadResource(displayDesc.modelPath)));
                }
                // Only the first challenge spawn point is used, for both position and rotation.
                actorObj.transform.position = spawnDataArr[0].pos;
                actorObj.transform.eulerAngles = spawnDataArr[0].angle;
                actorObj.transform.localScale = new Vector3(displayDesc.sacle, displayDesc.sacle, displayDesc.sacle);

                IActorObject mActorObj = actorObj.GetComponent<IActorObject>();
                if (mActorObj != null)
                {
                    mActorObj.Init(
                     data.creatureID,
                     CoreEntry.gBaseTool.GetIntQueueValue(),
                    string.Empty,
                    false);

                    // Only objects carrying an IActorObject are initialised and registered with
                    // the game manager; SpawnActor returns true either way.
                    CoreEntry.gGameMgr.AddObj(actorObj, mActorObj.actorBase);

                }
            }

            return true;
        }

        internal void setChallengeID(int lastFightID)
        {
            m_lastFightID = lastFightID;
        }
    }
}
