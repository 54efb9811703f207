/*
 * Base class for selectable items. ItemSelected flips the selection, runs the cleanup and UI
 * hooks, shows or hides the item, and hides the cursor while selected. Update routes left clicks
 * to OnClick.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public bool isSelected;
    public void ItemSelected()
    {
        isSelected = !isSelected;
        BeforeDeactivate();
        UpdateItemSelectedUI();
        gameObject.SetActive(isSelected);
        Cursor.visible = !isSelected;
    }

    protected virtual void OnClick()
    {

    }

    protected virtual void BeforeDeactivate()
    {

    }

    protected virtual void UpdateItemSelectedUI()
    {

    }

    protected virtual void Update()
    {
        if (isSelected && Input.GetMouseButtonDown(0))
        {
            OnClick();
        }
    }
}
