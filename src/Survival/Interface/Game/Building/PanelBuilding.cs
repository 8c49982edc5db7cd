/*
 * Lists the player's building items in a horizontal strip, filtered by one of four category
 * toggles. Enabling or disabling the panel re-reads the active toggle and rebuilds the slots.
 * While enabled, any count change or deletion of a buildable item rebuilds them again. Slots are
 * cloned from a template on demand, kept for reuse and hidden when the list shrinks. Picking a
 * slot or calling Show passes the item's name to the build script.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Building
{
    public class PanelBuilding : MonoBehaviour
    {
        public BuildScript buildScript;
        public JoystickController joystick;

        private const float TemplateWidth = 40f;

        public RectTransform panelContentRectTransform;
        public RectTransform panelTemplateRectTransform;
        public Toggle[] toggleGroup;

        /// <summary>
        /// The order must match toggleGroup: GetActiveToggle's index selects a type here, and
        /// GetTypeIndex's result selects a toggle.
        /// </summary>
        private string[] selectTypes = new string[] { "BuildingsWood", "BuildingsStone", "BuildingsInterior", "BuildingsOther" };
        public string selectType = "BuildingsWood";

        private List<PanelBuildingSlotTemplate> childObject = new List<PanelBuildingSlotTemplate>();
        private List<PlayerItemsTemplate> selectItems = new List<PlayerItemsTemplate>();

        public void Show(PlayerItemsTemplate itemTemplate)
        {
            for (int i = 0; i < toggleGroup.Length; i++)
            {
                toggleGroup[i].isOn = false;
            }

            // An unknown type falls back to index 0, the wood category.
            int index = GetTypeIndex(itemTemplate.itemInfo.type);
            toggleGroup[index].isOn = true;
            joystick.SetActionBtn(true);

            SetBuildType(itemTemplate.itemInfo.GetName());
        }

        private void OnEnable()
        {
            // Listeners are off while the panel is disabled, so this rebuild picks up items that
            // changed while it was hidden.
            SetSelectType();
            Events.instance.AddListener<EventItemUpdateCount>(ActionItemUpdateCount);
            Events.instance.AddListener<EventItemDelete>(ActionItemDelete);
        }

        private void OnDisable()
        {
            SetSelectType();
            Events.instance.RemoveListener<EventItemUpdateCount>(ActionItemUpdateCount);
            Events.instance.RemoveListener<EventItemDelete>(ActionItemDelete);
        }

        private void ActionItemUpdateCount(EventItemUpdateCount res)
        {
            if (res.item.itemInfo.properties.is_for_build)
            {
                SetChild();
            }
        }

        private void ActionItemDelete(EventItemDelete res)
        {
            if (res.item.itemInfo.properties.is_for_build)
            {
                SetChild();
            }
        }


        public void SetSelectType()
        {
            int index = GetActiveToggle();
            // If no toggle is on, index 0 gives the wood category.
            selectType = selectTypes[index];
            SetChild();
        }

        /// <summary>
        /// This overload only stores the type and sets each toggle by whether its object name
        /// matches. It doesn't rebuild the slots itself.
        /// </summary>
        public void SetSelectType(string type)
        {
            selectType = type;

            for (int i = 0; i < toggleGroup.Length; i++)
            {
                toggleGroup[i].isOn = toggleGroup[i].name.CompareTo(selectType) == 0;
            }
        }

        private void SetChild()
        {
            selectItems = MyPlayer.instance.items.GetItemsType(selectType);
            int total = selectItems.Count;

            // The content width grows with the item count. For example, a template 40 wide and 6
            // items give 240, so the strip spans exactly the filled slots.
            panelContentRectTransform.sizeDelta = new Vector2(panelTemplateRectTransform.sizeDelta.x * total, panelContentRectTransform.sizeDelta.y);
            for (int i = 0; i < total; i++)
            {
                PanelBuildingSlotTemplate item = GetChild(i);
                item.SetTemplate(selectItems[i]);
            }

            //Делаем такие элементы как не существующие
            for (int i = total; i < childObject.Count; i++)
            {
                // Slots left over from a longer earlier list are hidden, not destroyed, so they
                // can be reused.
                PanelBuildingSlotTemplate item = GetChild(i);
                item.Hide();
            }
        }

        public void SetBuildType(string name)
        {
            buildScript.SetBuildType(name);
        }

        private int GetActiveToggle()
        {
            for (int i = 0; i < toggleGroup.Length; i++)
            {
                if (toggleGroup[i].isOn)
                {
                    return i;
                }
            }
            return 0;
        }

        private int GetTypeIndex(string type)
        {
            for (int i = 0; i < selectTypes.Length; i++)
            {
                if (type.CompareTo(selectTypes[i]) == 0)
                {
                    return i;
                }
            }
            return 0;
        }

        private PanelBuildingSlotTemplate GetChild(int i)
        {
            // Clones until index i exists. Asking for slot 5 when three exist creates slots 3, 4
            // and 5 in order.
            while (i >= childObject.Count)
            {
                GameObject go = Instantiate(panelTemplateRectTransform.gameObject);
                RectTransform child = go.GetComponent<RectTransform>();
                go.SetActive(true);
                go.name = "Item_" + i;

                child.SetParent(panelContentRectTransform);
                // Scale is reset to one after parenting, because SetParent keeps the clone's world
                // scale by default.
                go.transform.localScale = Vector3.one;

                PanelBuildingSlotTemplate template = go.GetComponent<PanelBuildingSlotTemplate>();
                childObject.Add(template);
            }

            return childObject[i];
        }
    }
}
