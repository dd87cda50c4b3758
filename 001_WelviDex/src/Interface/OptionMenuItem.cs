/*
 * On cancel, saves game settings through GameSettingService when the parent menu reports unsaved
 * changes.
 */
using Interface;

using UnityEngine;
using UnityEngine.EventSystems;

namespace Interface
{
    public class OptionMenuItem : MenuItem
    {
        public override void OnCancel(BaseEventData eventData)
        {
            if (Parent != null && Parent.IsDirty)
            {
                GameSettingService.Save();
            }
        }
    }
}
