/*
 * An event carrying a quick-select key number with an item name and item state ID, all fixed at
 * construction.
 */
namespace WELRENIX.Input.QuickSelect.Events
{
    public class NewQuickSelect : EventSystem.EventBase
    {
        public int Key { get; private set; }
        public string ItemName { get; private set; }
        public string ItemStateID { get; private set; }

        public NewQuickSelect(int key, string name, string state)
        {
            this.Key = key;
            this.ItemName = name;
            this.ItemStateID = state;
        }
    }

}
