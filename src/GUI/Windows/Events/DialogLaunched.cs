/*
 * Event that carries the identifier of a launched dialog.
 */
using UnityEngine;
using WELRENIX.EventSystem;
namespace WELRENIX.GUI.Windows.Events
{
public class DialogLaunched : EventBase
{
	public string DialogID 	= string.Empty;
	
	public DialogLaunched(string id){DialogID = id;}

}
}
