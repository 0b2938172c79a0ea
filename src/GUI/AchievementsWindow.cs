/*
 * Builds an achievements list from an XML data file. On awake it loads every defined achievement,
 * reads the awarded states from the stat manager and passes each definition to AddAchievement with
 * a flag saying whether it has been earned. Earned entries are passed first and unearned ones
 * second, each group in file order.
 */
using System.Collections.Generic;
using WELRENIX.GameData;
using WELRENIX.GameData.Serializables;
using WELRENIX.Main;
using WELRENIX.GUI.Windows.Menus;

namespace WELRENIX.GUI
{
    public class AchievementsWindow : FadingWindow
    {
        public string AchivementsFileName;
        public UnityEngine.GameObject AchievementPrefab;
        protected AchievementDataContainer m_achievementsContainer;
        protected List<GlobalState> m_activeAchievements;

        protected override void AddMessageHandlers()
        {
            base.AddMessageHandlers();
        }

        protected override void RemoveMessageHandlers()
        {
            base.RemoveMessageHandlers();
        }

        protected override void DoAwake()
        {
            base.DoAwake();

            // The folder and extension are fixed arguments here, so AchivementsFileName should
            // hold only the base file name.
            m_achievementsContainer = GameDataLoader.LoadData<AchievementDataContainer>("Data", "", AchivementsFileName, ".xml");
            m_activeAchievements = StatManager.Instance.GetAwardedAchievements();

            bool active;
            GlobalState chievoState;
            foreach (AchievementData chievo in m_achievementsContainer.Achievements)
            {
                active = false;
                if (m_activeAchievements != null)
                {
                    // An achievement counts as earned only when a state with the same ID exists
                    // and its Value is exactly "true". A null list, a missing state or a value
                    // such as "True" leaves it unearned.
                    chievoState = m_activeAchievements.Find(c => c.ID == chievo.ID);
                    if (chievoState != null)
                        active = chievoState.Value == "true";
                }

                if (active)
                    AddAchievement(chievo, true);
            }

            // This second pass repeats the same test with the opposite outcome, so each definition
            // is passed once.
            foreach (AchievementData chievo in m_achievementsContainer.Achievements)
            {
                active = false;
                if (m_activeAchievements != null)
                {
                    chievoState = m_activeAchievements.Find(c => c.ID == chievo.ID);
                    if (chievoState != null)
                        active = chievoState.Value == "true";
                }

                if (!active)
                    AddAchievement(chievo, false);
            }
        }

        /// <summary>
        /// This method is empty in this class, so nothing is shown unless a derived class gives it
        /// a body.
        /// </summary>
        protected virtual void AddAchievement(AchievementData data, bool active)
        {
        }

        protected virtual void RemoveSlot(AchievementSlot slot)
        {
        }
    }
}
