using WELRENIX.GUI;
using WELRENIX.Input;
using WELRENIX.Main;
using WELRENIX.Scene.Handlers;
using System;
using System.Linq;
using WELRENIX.TransitionSystem;
using WELRENIX.EventSystem;
using UnityEngine;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
    /// <summary>
    /// Shows a dialog in one of three sizes and substitutes item state names into its text.
    /// </summary>
    public class ShowMessageDialog : Action
    {
        [XmlElement("Title")]
        public string Title = string.Empty;
        [XmlElement("Message")]
        public string Message = string.Empty;
        [XmlElement("Type")]
        public string Type = string.Empty;
        [XmlElement("Size")]
        public string Size = string.Empty;
        [XmlElement("Button1Text")]
        public string Button1Text = string.Empty;
        [XmlElement("Button2Text")]
        public string Button2Text = string.Empty;
        [XmlElement("ShowCloseButton")]
        public string ShowClose = "true";
        [XmlElement("ShowBg")]
        public string ShowBG = "true";
        public bool PauseActions = false;

        public override void Execute(InteractionData interactionData)
        {
            // Nothing is shown when both Title and Message are empty.
            if (Message == string.Empty && Title == string.Empty)
            {
                Debugger.Log("No messages to display");
                return;
            }

            // "#1" and "#2" are replaced with the current state names of the primary and secondary
            // items, falling back to scenes when no item matches. The replacement is made in copies,
            // so each run fills them in from the states of that run.
            string title = Title;
            string message = Message;
            if (!string.IsNullOrEmpty(interactionData.PrimaryItem))
            {
                //find the name of the current state of the primary and put it into the message
                ICanHasState itemPrim = GetTargetWelrenixItem<Main.WelrenixItem>(interactionData.PrimaryItem);
                if (itemPrim == null)
                    itemPrim = GetTargetWelrenixScene(interactionData.PrimaryItem);
                string stateNamePrim = itemPrim.GetCurrentState().Name;
                if (title.Contains("#1"))
                    title = title.Replace("#1", stateNamePrim);
                if (message.Contains("#1"))
                    message = message.Replace("#1", stateNamePrim);
            }
            if (!string.IsNullOrEmpty(interactionData.SecondaryItem))
            {
                //find the name of the current state of this one
                ICanHasState itemInv = GetTargetWelrenixItem<Main.WelrenixItem>(interactionData.SecondaryItem);
                if (itemInv == null)
                    itemInv = GetTargetWelrenixScene(interactionData.SecondaryItem);
                string stateNameInv = itemInv.GetCurrentState().Name;
                if (title.Contains("#2"))
                    title = title.Replace("#2", stateNameInv);
                if (message.Contains("#2"))
                    message = message.Replace("#2", stateNameInv);
            }

            // Close button
            bool bShowClose = false;
            // Any value other than "true", ignoring case, counts as false.
            if (ShowClose.ToLower() == "true")
                bShowClose = true;
            // Background
            bool bShowBG = false;
            if (ShowBG.ToLower() == "true")
                bShowBG = true;

            // Small Message Box
            if (Size.ToLower() == "small")
                DialogController.Instance.ShowSmallMessageDialog(title, message, Type, null, null, Button1Text, Button2Text, bShowBG, bShowClose, PauseActions);
            // Tiny Message Box
            else if (Size.ToLower() == "tiny")
                DialogController.Instance.ShowMicroMessageDialog(title, message, Type, null, null, Button1Text, Button2Text, bShowBG, bShowClose, PauseActions);
            else
                DialogController.Instance.ShowMessageDialog(title, message, Type, null, null, Button1Text, Button2Text, bShowBG, bShowClose, PauseActions);
        }
    }
}
