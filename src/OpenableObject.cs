/*
 * Moves an object between its closed pose, captured in Awake, and an open pose reached by rotating
 * about one local axis or sliding along a direction. Open and Close stop the running animation and
 * start a coroutine that flips isOpen, raises OnOpen or OnClose, and blends from the current pose
 * to the target over about 1/speed seconds. A timer can open it after Start or close it after each
 * Open, and OnUse toggles between the two.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class OpenableObject : UseableBehaviour, IUseable
{
    [Header("Open")]
    [SerializeField] private OpenType openType = OpenType.Rotation;
    [SerializeField] private float speed = 1;

    [Header("Rotation")]
    [SerializeField] private Axis rotationAxis = Axis.Y;
    [SerializeField] private float rotationAmount = 90;

    [Header("Position")]
    [SerializeField] private Vector3 direction = Vector3.back;
    [SerializeField] private float positionAmount = 1;

    [Header("Auto Open")]
    [SerializeField] private bool autoOpen = false;
    /// <summary>
    /// Only AutoType.OnScreenLoad is acted on in this class, by Start.
    /// </summary>
    [SerializeField] private AutoType autoOpenType;
    [SerializeField] private float autoOpenAfter = 5;

    [Header("Auto Close")]
    [SerializeField] private bool autoClose = false;
    [SerializeField] private AutoType autoCloseType;
    /// <summary>
    /// Counted from the Open call, so it includes the opening motion: with speed 1 and the default
    /// 5, the object moves for 1 second and stays open 4 more.
    /// </summary>
    [SerializeField] private float autoCloseAfter = 5;

    [Header("Events")]
    [Space] public UnityEvent OnOpen;
    [Space] public UnityEvent OnClose;

    Vector3 startRotation;
    Vector3 startPosition;
    bool isOpen = false;

    /// <summary>
    /// Holds whichever animation or auto-open wait is running, so the next Open or Close can stop
    /// it.
    /// </summary>
    Coroutine animationCoroutine;
    Coroutine autoCloseCoroutine;

    [Header("Overrided Message")]
    [SerializeField] private string openMessage = "";
    [SerializeField] private string closeMessage = "";

    protected override void Awake()
    {
        // Opening adds to and closing returns to these values captured in Awake, so the closed
        // pose is the one the object had at load.
        startRotation = transform.localRotation.eulerAngles;
        startPosition = transform.localPosition;
    }

    protected override void Start()
    {
        base.Start();

        if (autoOpen)
        {
            if (isOpen) return;

            // Opening by hand before this wait ends stops it, since Open stops animationCoroutine.
            if (autoOpenType == AutoType.OnScreenLoad)
                animationCoroutine = StartCoroutine(AutoOpen());
        }
    }

    public override string GetMessage()
    {
        // An empty per-object text falls back to the shared game text; the open text shows while
        // closed, the close text while open.
        string open = openMessage.Length == 0 ? GameManager.GetGameData().openMessage : openMessage;
        string close = closeMessage.Length == 0 ? GameManager.GetGameData().closeMessage : closeMessage;

        if (!isOpen) return open;
        return close;
    }
    public void Open()
    {
        if (isOpen) return;

        // Stopping the running animation lets Open reverse a close midway.
        if (animationCoroutine != null)
            StopCoroutine(animationCoroutine);

        switch (openType)
        {
            case OpenType.Position:
                animationCoroutine = StartCoroutine(OpenByPosition());
                break;
            case OpenType.Rotation:
                animationCoroutine = StartCoroutine(OpenByRotation());
                break;
        }

        // Kept apart from the animation, so Close can stop both.
        if (autoClose)
            autoCloseCoroutine = StartCoroutine(AutoClose());
    }

    public void Close()
    {
        if (!isOpen) return;

        // Also cancels a pending auto-close timer.
        if (animationCoroutine != null)
            StopCoroutine(animationCoroutine);
        if (autoCloseCoroutine != null)
            StopCoroutine(autoCloseCoroutine);

        switch (openType)
        {
            case OpenType.Position:
                animationCoroutine = StartCoroutine(CloseByPosition());
                break;
            case OpenType.Rotation:
                animationCoroutine = StartCoroutine(CloseByRotation());
                break;
        }
    }

    private IEnumerator OpenByPosition()
    {
        // Blends from the current position, so an open that interrupts a close carries on from
        // where the object is.
        Vector3 startPosition = transform.localPosition;
        // Moves relative to the closed local position; with the defaults one unit along local
        // back.
        Vector3 endPosition = this.startPosition + positionAmount * direction;
        // StartCoroutine runs this body up to its first yield at once, so isOpen changes and
        // OnOpen fires inside the Open call, before any movement.
        isOpen = true;
        OnOpen.Invoke();

        float time = 0;
        // time grows by speed per second after each drawn frame, so the first frame sits at the
        // start; speed 1 takes about one second, speed 2 about half, and speed 0 never finishes.
        while (time < 1)
        {
            transform.localPosition = Vector3.Lerp(startPosition, endPosition, time);
            yield return null;
            time += Time.deltaTime * speed;
        }

        // The loop exits once time reaches 1 without drawing it, so this sets the exact end pose.
        transform.localPosition = endPosition;
    }

    private IEnumerator OpenByRotation()
    {
        // Rotation is added to the closed pose, not to the current angles.
        Vector3 euler = this.startRotation;
        switch (rotationAxis)
        {
            case Axis.X:
                euler.x += rotationAmount;
                break;
            case Axis.Y:
                euler.y += rotationAmount;
                break;
            case Axis.Z:
                euler.z += rotationAmount;
                break;
        }

        Quaternion startRotation = transform.localRotation;
        // Slerp takes the shorter arc, so an amount of 270 about Y turns the same way as -90.
        Quaternion endRotation = Quaternion.Euler(euler);
        isOpen = true;
        OnOpen.Invoke();

        float time = 0;
        while (time < 1)
        {
            transform.localRotation = Quaternion.Slerp(startRotation, endRotation, time);
            yield return null;
            time += Time.deltaTime * speed;
        }

        transform.localRotation = endRotation;
    }

    private IEnumerator CloseByRotation()
    {
        Quaternion startRotation = transform.localRotation;
        // The target is the Awake rotation, whichever axis was used to open.
        Quaternion endRotation = Quaternion.Euler(this.startRotation);
        isOpen = false;
        OnClose.Invoke();

        float time = 0;
        while (time < 1)
        {
            transform.localRotation = Quaternion.Slerp(startRotation, endRotation, time);
            yield return null;
            time += Time.deltaTime * speed;
        }

        transform.localRotation = endRotation;
    }

    private IEnumerator CloseByPosition()
    {
        Vector3 startPosition = transform.localPosition;
        Vector3 endPosition = this.startPosition;
        isOpen = false;
        OnClose.Invoke();

        float time = 0;
        while (time < 1)
        {
            transform.localPosition = Vector3.Lerp(startPosition, endPosition, time);
            yield return null;
            time += Time.deltaTime * speed;
        }

        transform.localPosition = endPosition;
    }


    private IEnumerator AutoClose()
    {
        yield return new WaitForSeconds(autoCloseAfter);
        Close();
    }

    private IEnumerator AutoOpen()
    {
        yield return new WaitForSeconds(autoOpenAfter);
        Open();
    }

    public override void OnUse(Player player)
    {
        if (isOpen) Close();
        else Open();
    }
}
