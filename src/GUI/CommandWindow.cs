using System;
using System.Collections.Generic;
using UnityEngine;
using WELRENIX.EventSystem;
using WELRENIX.GUI.Objects;
using WELRENIX.Input;

namespace WELRENIX.GUI
{
    /// <summary>
    /// The verb bar: one check box per command, its ID the CommandType name. Checking a box
    /// selects the command, unchecking it deselects it. With PopupRoot set, the boxes sit under
    /// it and show only while ShowPopupCommands is in effect.
    /// </summary>
    public class CommandWindow : GuiWindow
    {
        public List<WelrenixCheckbox> Commands = new List<WelrenixCheckbox>();
        public GameObject PopupRoot = null;

        /// <summary>
        /// Set while the boxes are changed by a message, so no selection is posted for it.
        /// </summary>
        private bool m_updating = false;

        protected override void DoAwake()
        {
            base.DoAwake();

            foreach (WelrenixCheckbox box in Commands)
            {
                WelrenixCheckbox current = box;
                box.OnCheckedHandler = isChecked => OnCommandChecked(current, isChecked);
            }

            if (PopupRoot != null)
                PopupRoot.SetActive(false);
        }

        protected override void AddMessageHandlers()
        {
            base.AddMessageHandlers();
            GuiManager.Instance.AddHandler(GuiMessages.EnableCommands, OnEnableCommands);
            GuiManager.Instance.AddHandler(GuiMessages.DisableCommands, OnDisableCommands);
            GuiManager.Instance.AddHandler<bool>(GuiMessages.ClearCommandSelection, OnClearCommandSelection);
            GuiManager.Instance.AddHandler<string>(GuiMessages.ShowPopupCommands, OnShowPopupCommands);
            GuiManager.Instance.AddHandler(GuiMessages.HidePopupCommands, OnHidePopupCommands);
            EventManager.Instance.Subscribe<CommandSelectedEvent>(OnCommandSelected);
        }

        protected override void RemoveMessageHandlers()
        {
            base.RemoveMessageHandlers();
            GuiManager.Instance.RemoveHandler(GuiMessages.EnableCommands, OnEnableCommands);
            GuiManager.Instance.RemoveHandler(GuiMessages.DisableCommands, OnDisableCommands);
            GuiManager.Instance.RemoveHandler<bool>(GuiMessages.ClearCommandSelection, OnClearCommandSelection);
            GuiManager.Instance.RemoveHandler<string>(GuiMessages.ShowPopupCommands, OnShowPopupCommands);
            GuiManager.Instance.RemoveHandler(GuiMessages.HidePopupCommands, OnHidePopupCommands);
            EventManager.Instance.Unsubscribe<CommandSelectedEvent>(OnCommandSelected);
        }

        private void OnCommandChecked(WelrenixCheckbox box, bool isChecked)
        {
            if (m_updating)
                return;

            if (isChecked)
            {
                // Picking another command deselects the one selected first.
                WelrenixCheckbox selected = Commands.Find(other => other != box && other.IsChecked);
                if (selected != null)
                    selected.IsChecked = false;
            }

            CommandType command;
            if (Enum.TryParse<CommandType>(box.ID, out command))
                EventManager.Instance.Post(new CommandSelectedEvent(command, isChecked));
            else
                Debugger.LogFormat(Debugger.Severity.Error, "Command box {0} names no command.", box.ID);
        }

        /// <summary>
        /// Shows the command selected in any window, so each shows the command that waits.
        /// </summary>
        private void OnCommandSelected(CommandSelectedEvent e)
        {
            m_updating = true;
            foreach (WelrenixCheckbox box in Commands)
            {
                if (box.ID == e.Command.ToString())
                    box.IsChecked = e.SelectionState;
                else if (e.SelectionState)
                    box.IsChecked = false;
            }
            m_updating = false;
        }

        private void OnEnableCommands()
        {
            SetEnabled(true);
        }

        private void OnDisableCommands()
        {
            SetEnabled(false);
        }

        private void SetEnabled(bool enabled)
        {
            foreach (WelrenixCheckbox box in Commands)
            {
                box.Enabled = enabled;
            }
        }

        /// <summary>
        /// Unchecks every box; the argument tells whether the selection was cancelled or used.
        /// </summary>
        private void OnClearCommandSelection(bool cancelled)
        {
            m_updating = true;
            foreach (WelrenixCheckbox box in Commands)
            {
                box.IsChecked = false;
            }
            m_updating = false;
        }

        private void OnShowPopupCommands(string uniqueId)
        {
            if (PopupRoot != null)
                PopupRoot.SetActive(true);
        }

        private void OnHidePopupCommands()
        {
            if (PopupRoot != null)
                PopupRoot.SetActive(false);
        }
    }
}
