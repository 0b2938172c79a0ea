using UnityEngine;
using WELRENIX.EventSystem;
using WELRENIX.GUI.Objects;
using WELRENIX.Input;

namespace WELRENIX.GUI
{
    /// <summary>
    /// The text line of the game screen: it shows the item and message texts. While the action
    /// queue waits for a click to continue, ContinuePrompt is shown and the next click on this
    /// window resumes the queue.
    /// </summary>
    public class ItemTextWindow : GuiWindow
    {
        public WelrenixLabel TextLabel = null;
        public GameObject ContinuePrompt = null;

        private bool m_waitingForClick = false;

        protected override void DoAwake()
        {
            base.DoAwake();
            TextLabel.Text = string.Empty;
            if (ContinuePrompt != null)
                ContinuePrompt.SetActive(false);
        }

        protected override void AddMessageHandlers()
        {
            base.AddMessageHandlers();
            GuiManager.Instance.AddHandler<string, bool>(GuiMessages.ShowItemText, OnShowItemText);
            GuiManager.Instance.AddHandler(GuiMessages.ClearItemText, OnClearItemText);
            GuiManager.Instance.AddHandler(GuiMessages.RequireClickToContinue, OnRequireClickToContinue);
        }

        protected override void RemoveMessageHandlers()
        {
            base.RemoveMessageHandlers();
            GuiManager.Instance.RemoveHandler<string, bool>(GuiMessages.ShowItemText, OnShowItemText);
            GuiManager.Instance.RemoveHandler(GuiMessages.ClearItemText, OnClearItemText);
            GuiManager.Instance.RemoveHandler(GuiMessages.RequireClickToContinue, OnRequireClickToContinue);
        }

        private void OnShowItemText(string text, bool showInRecord)
        {
            TextLabel.Text = text;
        }

        private void OnClearItemText()
        {
            TextLabel.Text = string.Empty;
        }

        private void OnRequireClickToContinue()
        {
            m_waitingForClick = true;
            if (ContinuePrompt != null)
                ContinuePrompt.SetActive(true);
        }

        /// <summary>
        /// Click message of the interface.
        /// </summary>
        void OnClick()
        {
            if (m_waitingForClick)
            {
                m_waitingForClick = false;
                if (ContinuePrompt != null)
                    ContinuePrompt.SetActive(false);
                EventManager.Instance.PostImmediately(new ActionCompletedEvent());
            }
        }
    }
}
