/*
 * Each instance is one step in a linked tutorial chain. A step waits for its appear event, shows a
 * LocalMessage on a target, and then ends on its disappear event or a timer, activating the next
 * step. Make creates the step under Tutorial.ME and links it as previous.next; with no previous
 * step it is activated at once as the start of a branch. GMessenger listeners are removed as the
 * step moves on. Steps waiting for TutorKeyDown stay in Tutorial.ME.waitingForTutorKey until End.
 * The last step of a chain broadcasts TutorialEnd.
 */
using UnityEngine;

public class TStacio : MonoBehaviour
{
    /// <summary>
    /// A positive value ends the step by timer, and the disappear event is then not listened for.
    /// </summary>
    public float timeLimit;
    public TStacioState state;
    public GameEvent appearOn;
    public GameEvent disappearOn;
    public bool inheritTarget;
    public bool acceptAnyDispatcher;
    public FruitType fruitType;
    public bool acceptAnyFruitType;
    public GameObject target;
    public HintIcon icon;
    public string message = "TutorialMessage";
    public string iconlabel = string.Empty;
    public LocalMessage display;

    public TStacio previous;
    public TStacio next;

    public Milestone milestone;


    public enum TStacioState
    {
        Dormant,
        Awake,
        Displaying,
        Removing
    }


    public static TStacio Make(TStacio previous, string msg, bool inherit = false, float timelimit = 0.0f)
    {
        // GameEvent.Null as the appear event means the message shows as soon as the step is
        // activated.
        return Make(previous, msg, GameEvent.Null, GameEvent.TutorKeyDown, inherit, timelimit);
    }
    public static TStacio Make(TStacio previous, string msg, GameEvent appear, bool inherit = false, float timelimit = 0.0f)
    {
        return Make(previous, msg, appear, GameEvent.TutorKeyDown, inherit, timelimit);
    }

    public static TStacio Make(TStacio previous, string msg, GameEvent appear, GameEvent disappear, bool inherit = false, float timelimit = 0.0f)
    {
        // The object is named "T:" plus up to ten characters of the message, so "Hello" gives
        // "T:Hello".
        GameObject go = new GameObject("T:" + msg.Substring(0, Mathf.Min(10, msg.Length)));
        go.transform.parent = Tutorial.ME.transform;
        TStacio step = go.AddComponent<TStacio>();
        step.message = msg;
        step.timeLimit = timelimit;
        step.appearOn = appear;
        step.disappearOn = disappear;
        step.inheritTarget = inherit;

        // Steps that end on the tutor key get an RMB "CONTINUE" hint; all others get a Task
        // "COMPLETE TASK" hint.
        if (step.disappearOn == GameEvent.TutorKeyDown)
        {
            step.icon = HintIcon.RMB;
            step.iconlabel = "CONTINUE";
        }
        else
        {
            step.icon = HintIcon.Task;
            step.iconlabel = "COMPLETE TASK";
        }
        
        // A linked step stays Dormant until End of the previous step activates it.
        if (previous)
            previous.next = step;
        else
        {
            step.Activate();
            Debug.Log("Tutorial branch started.");
        }
        return step;
    }

    public void Activate()
    {
        state = TStacioState.Awake;
        if (milestone != null)
            milestone.Invoke();
        
        if (appearOn == GameEvent.Null)
        {
            // Without a target, the message is anchored to the Overlord object.
            if (!target)
                target = Overlord.ME.gameObject;

            OnAppear(target);
        }
        else
            GMessenger.AddListener<GameObject>(appearOn, OnAppear);

    }

    void OnAppear(GameObject dispatcher)
    {
        target = dispatcher;

        // For fruit events, unless any type is accepted, a dispatcher whose socket type differs is
        // ignored and the listener stays registered.
        if (appearOn == GameEvent.FruitSwapped || appearOn == GameEvent.FruitActed || appearOn == GameEvent.FruitConquered || appearOn == GameEvent.FruitDestroyed)
            if (!acceptAnyFruitType)
                if (target.GetComponent<FSocket>().swapType != fruitType)
                    return;

        state = TStacioState.Displaying;

        // Unsubscribing keeps the step from showing twice.
        if (appearOn != GameEvent.Null)
            GMessenger.RemoveListener<GameObject>(appearOn, OnAppear);

        display = LocalMessage.Make(target.transform, message, icon, iconlabel);
        
        // With neither a disappear event nor a time limit, the step ends after 10 seconds.
        if (disappearOn == GameEvent.Null && timeLimit <= 0.0f)
            timeLimit = 10.0f;
        
        if (timeLimit > 0.0f)
        {
            Invoke("End", timeLimit);
        }
        else
        {
            GMessenger.AddListener<GameObject>(disappearOn, OnDisappear);
            if (disappearOn == GameEvent.TutorKeyDown)
                Tutorial.ME.waitingForTutorKey.Add(this);
        }
    }

    void OnDisappear(GameObject dispatcher)
    {
        if (acceptAnyDispatcher)
            target = dispatcher;

        // A tutor key press ends the step whatever the dispatcher. Other events need the
        // dispatcher to be the target, which acceptAnyDispatcher guarantees by assigning it first.
        if (target == dispatcher || disappearOn == GameEvent.TutorKeyDown)
        {
            // Fruit events also require the dispatcher's socket type to match, unless any type is
            // accepted.
            if (disappearOn == GameEvent.FruitSwapped || disappearOn == GameEvent.FruitActed || disappearOn == GameEvent.FruitConquered || disappearOn == GameEvent.FruitDestroyed)
            {
                FSocket socket = dispatcher.GetComponent<FSocket>();
                if (socket)
                {
                    if (socket.swapType == fruitType || acceptAnyFruitType)
                        End();
                }    
            }
            else
                End();
        }
        
    }

    void End()
    {
        if (disappearOn != GameEvent.Null)
            GMessenger.RemoveListener<GameObject>(disappearOn, OnDisappear);

        if (Tutorial.ME.waitingForTutorKey.Contains(this))
            Tutorial.ME.waitingForTutorKey.Remove(this);

        state = TStacioState.Removing;

        display.Kill();

        // Cancels a pending timed End so it cannot run a second time. Only this component is
        // destroyed, after one second; its GameObject remains.
        CancelInvoke();
        Destroy(this, 1);
        
        if (next)
        {
            // An inheriting step is anchored to this step's target, for example the object that
            // dispatched the ending event.
            if (next.inheritTarget)
                next.target = target;

            next.Activate();
        }
        else
            GMessenger.Broadcast(GameEvent.TutorialEnd, gameObject);
    }
}
