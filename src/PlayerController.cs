/*
 * Turns the hand and use buttons into world actions by raycasting from the main camera every
 * frame. The buttons only set the isTaking and isUsing flags through EventManager. Update consumes
 * a flag when the object in view accepts that action, then reports the available actions as
 * show/hide events and highlights the object. The held item lives in itemInHand and is cleared on
 * a drop or on the "ItemDestroyed" event.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField]
    private Transform handPosition;

    /// <summary>
    /// Null when the hand is empty. Picking up and activating need it null; dropping and IUsable
    /// need it set.
    /// </summary>
    private IHandable itemInHand;

    private bool isUsing;
    private bool isTaking;

    private ISelectable lastSelected;

    /// <summary>
    /// Bit values combined with |=, so Hand and Use can both be offered at once.
    /// </summary>
    [System.Flags]
    private enum ActionType
    {
        None = 0,
        Hand = 2,
        Use = 256
    }

    private void OnEnable()
    {
        EventManager.StartListening("HandClicked", Take);
        EventManager.StartListening("UseClicked", Use);
        EventManager.StartListening("ItemDestroyed", ItemDestroyed);
    }
    private void OnDisable()
    {
        EventManager.StopListening("HandClicked", Take);
        EventManager.StopListening("UseClicked", Use);
        EventManager.StopListening("ItemDestroyed", ItemDestroyed);
    }

    void Start()
    {
        
    }

    void Update()
    {
        ActionType availableAction = ActionType.None;
        int glowType = 0;//0-нет подсветки,1-право,2-лево

        ISelectable selection = null;
        Transform camTransform = Camera.main.transform;
        RaycastHit hit;
        // Only objects within 1.5 units straight ahead count. With no hit, no action is offered
        // and the last highlight is cleared.
        if (Physics.Raycast(camTransform.position,camTransform.forward, out hit, 1.5f))
        {
            Item isItem = hit.transform.GetComponent<Item>();
            IHandable isHandable = hit.transform.GetComponent<IHandable>();
            IContainer isContainer = hit.transform.GetComponent<IContainer>();
            IActivatable isActivatable = hit.transform.GetComponent<IActivatable>();
            selection = hit.transform.GetComponent<ISelectable>();
            // Any hit glows as 2 until an action below applies, which switches it to 1.
            glowType = 2;
            availableAction = ActionType.None;
            
            //Если объект способен быть взятым в руку
            if (isHandable != null && isHandable.CanPick() && itemInHand == null)
            {
                glowType = 1;
                availableAction |= ActionType.Hand;
                // A press stays pending until some target in view accepts it. Clearing the flag on
                // pickup stops the same press from also dropping into a container in this frame.
                if (isTaking)
                {
                    isTaking = false;
                    itemInHand = isHandable;
                    itemInHand.Pick(handPosition);
                    AudioManager.PlaySound("Pick", 1f);
                }
            }
            //Если объект является контейнером, в который можно положить объект из рук
            if(isContainer != null && itemInHand != null && !isContainer.IsFull())
            {
                if (isContainer.IsAllowedToDrop(itemInHand as Item))
                {
                    glowType = 1;
                    availableAction |= ActionType.Hand;
                    if (isTaking)
                    {
                        isTaking = false;
                        itemInHand.Drop(isContainer);
                        itemInHand = null;
                        AudioManager.PlaySound("Drop", 1f);
                    }
                }
            }
            //Если объект, на который смотрим является активируемым
            if (isActivatable != null && itemInHand == null && isActivatable.CanActivate())
            {
                glowType = 1;
                availableAction |= ActionType.Use;
                if (isUsing)
                {
                    isUsing = false;
                    isActivatable.Activate();
                }
            }

            //Если предмет в руке имеет интерфейс IUsable и применим к объекту
            if(isItem != null && itemInHand is IUsable && (itemInHand as IUsable).CanUse(isItem))
            {
                glowType = 1;
                availableAction |= ActionType.Use;
                if (isUsing)
                {
                    isUsing = false;
                     (itemInHand as IUsable).Use(isItem);
                }
            }
        }

        AvailableAction(availableAction, selection, glowType);
    }

    private void ItemDestroyed()
    {
        itemInHand = null;
    }

    /// <summary>
    /// Raises show or hide for each button every frame. glowType 0 passes no selection, 1
    /// highlights with mode 1 and 2 highlights with mode 0.
    /// </summary>
    private void AvailableAction(ActionType action, ISelectable selectable, int glowType)
    {
        if ((action & ActionType.Hand) == ActionType.Hand) 
        {
            EventManager.TriggerEvent("ActionHandShow");
        }
        else 
        {
            EventManager.TriggerEvent("ActionHandHide");
        }

        if ((action & ActionType.Use) == ActionType.Use) 
        {
            EventManager.TriggerEvent("ActionUseShow");
        }
        else 
        {
            EventManager.TriggerEvent("ActionUseHide");
        }

        Glow(glowType == 0 ? null : selectable, !(glowType == 2));
    }

    /// <summary>
    /// Un-highlights the previous selection when it has changed and its object still exists. The
    /// MonoBehaviour cast uses Unity's null check, which is true for a destroyed component.
    /// </summary>
    private void Glow(ISelectable selection, bool isRight = true)
    {
            if (lastSelected != null && lastSelected != selection && lastSelected as MonoBehaviour != null)
            {
                lastSelected.Select(false, 1);
                lastSelected = selection;
            }

            if (selection != null)
            {
                lastSelected = selection;
                selection.Select(true, isRight ? 1 : 0);
            }
    }

    private void Use()
    {
        isUsing = true;
    }

    private void Take()
    {
        isTaking = true;
    }
}
