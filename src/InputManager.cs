/*
 * Follows the mouse in world space with the cursor container and routes number keys to the magnet,
 * bear trap, shotgun and mortar scripts. Keys 1 to 3 act only in LevelGame while ItemManager holds
 * at least one of that item. Key 4 acts on the mortar only in LevelOverview. The hit radius is
 * shown only while none of the first three scripts reports isSelected. One instance persists
 * across scene loads.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    #region Variables
    public static InputManager instance;
    public Vector3 mousePosition;

    public GameObject coinCollectRadius;
    public GameObject hitRadius;

    public GameObject cursorContainer;

    public Magnet magnetScript;
    public Shotgun shotgunScript;
    public BearTrap bearTrapScript;
    public Mortar mortarScript;
    public Hit hitScript;
    #endregion

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The hit radius is hidden unconditionally, then ItemSelected is called on each of the four
    /// scripts whose isSelected is true.
    /// </summary>
    public void HideCursors()
    {
        hitRadius.SetActive(false);
        if (magnetScript.isSelected == true)
        {
            magnetScript.ItemSelected();
        }
        if (bearTrapScript.isSelected == true)
        {
            bearTrapScript.ItemSelected();
        }
        if (shotgunScript.isSelected == true)
        {
            shotgunScript.ItemSelected();
        }
        if (mortarScript.isSelected == true)
        {
            mortarScript.ItemSelected();
        }
    }

    /// <summary>
    /// Plays the select sound on every call, even for a type without a case such as Mortar.
    /// ItemSelected is called on whichever of the other two scripts is selected before it runs on
    /// the chosen one. The chosen one runs whether or not it is already selected.
    /// </summary>
    public void SelectItem(ItemManager.ItemType itemType)
    {
        AudioManager.instance.PlaySound(AudioManager.instance.selectSound);

        switch (itemType)
        {
            case ItemManager.ItemType.Magnet:
                if (bearTrapScript.isSelected == true)
                {
                    bearTrapScript.ItemSelected();
                }
                if (shotgunScript.isSelected == true)
                {
                    shotgunScript.ItemSelected();
                }
                magnetScript.ItemSelected();
                break;
            case ItemManager.ItemType.BearTrap:
                if (magnetScript.isSelected == true)
                {
                    magnetScript.ItemSelected();
                }
                if (shotgunScript.isSelected == true)
                {
                    shotgunScript.ItemSelected();
                }
                bearTrapScript.ItemSelected();
                break;
            case ItemManager.ItemType.Shotgun:
                if (magnetScript.isSelected == true)
                {
                    magnetScript.ItemSelected();
                }
                if (bearTrapScript.isSelected == true)
                {
                    bearTrapScript.ItemSelected();
                }
                shotgunScript.ItemSelected();
                break;
        }
        // The hit radius is shown only when hitScript has one, and then only when none of the
        // three is selected after the calls above.
        if (hitScript.hasHitRadius == true)
        {
            hitRadius.SetActive(!isAnyItemSelected());
        }
            
    }

    /// <summary>
    /// Same as an OR of the three flags; the mortar flag is not read.
    /// </summary>
    bool isAnyItemSelected()
    {
        bool isAnyItemSelected = false;

        if (magnetScript.isSelected == true)
        {
            isAnyItemSelected = true;
        }
        else if (bearTrapScript.isSelected == true)
        {
            isAnyItemSelected = true;
        }
        else if (shotgunScript.isSelected == true)
        {
            isAnyItemSelected = true;
        }
        return isAnyItemSelected;
    }

    void Update()
    {
        // z is reset to 0 so the cursor stays on the 2D plane regardless of the camera's depth.
        Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePosition = new Vector3(mouse.x, mouse.y, 0);

        cursorContainer.transform.position = mousePosition;

        if (Input.GetKeyDown(KeyCode.Alpha1) && ItemManager.instance.magnetAmount > 0 && GameManager.instance.gameState == GameManager.GameState.LevelGame)
        {
            SelectItem(ItemManager.ItemType.Magnet);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2) && ItemManager.instance.bearTrapAmount > 0 && GameManager.instance.gameState == GameManager.GameState.LevelGame)
        {
            SelectItem(ItemManager.ItemType.BearTrap);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3) && ItemManager.instance.shotgunAmount > 0 && GameManager.instance.gameState == GameManager.GameState.LevelGame)
        {
            SelectItem(ItemManager.ItemType.Shotgun);
        }
        // Key 4 calls the mortar script directly, skipping SelectItem's sound and hit-radius
        // update.
        if (Input.GetKeyDown(KeyCode.Alpha4) && ItemManager.instance.mortarAmount > 0 && GameManager.instance.gameState == GameManager.GameState.LevelOverview)
        {
            mortarScript.ItemSelected();
        }
    }

    public void ShotgunShot()
    {
        shotgunScript.ReplaceGnomes();
    }
}
