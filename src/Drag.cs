/*
 * Lets number and operator buttons be dragged or tapped between a keyboard area and a drop zone,
 * with each move finished by a per-frame animation. When a keyboard button starts moving, a copy
 * is left in its native slot and the button moves to the dragging holder. It then follows the
 * pointer, raised by up to 120 units, while placeholder objects in the drop zone open a gap at the
 * slot the pointer is over. On release or tap, one of several animation methods is stored in
 * runAnimation and Update calls it each frame while startButtonSnapAnimation is set. It either
 * snaps the button into a placeholder's slot or sends it back to its native slot and destroys it.
 * The isDragging and drop flags gate the handlers so that only one move runs at a time for a
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Unity's event system calls OnBeginDrag, OnDrag and OnEndDrag during a drag and OnPointerClick on
/// a tap; each handler first checks isDragging or drop, so input is ignored while an animation
/// started here is still running.
/// </summary>
public class Drag : MonoBehaviour, IDragHandler, IEndDragHandler,
    IBeginDragHandler, IPointerClickHandler
{
    public bool isNumber = false;                                    // bool to check if this button is number button
    public bool numberBump = false;                                  // bool to check if number is bumped  
    public bool isDragging = false;                                  // bool to check if this button is dragging
    public bool dropedOnDropZone;                                    // bool to check if this button is droped on drop zone
    public bool isEnteredInDropZone = false;                         // bool to check if this button is entered in drop zone area
    public bool startImageResizeAnimation;                           // bool to check if we need to start resize animation of children 
    public int nativeSibIndex;                                       // int for storing sibling index of native holder
    public Transform nativeParent;                                   // transform for storing native parent of this button
    /// <summary>
    /// The placeholder tagged "currentPlaceholder" that holds this button's slot in the drop zone;
    /// when it is replaced, the old one is retagged "placeholder" and shrunk away.
    /// </summary>
    public GameObject placeholder;                                   // gameobject variable for storing placeholder
    public GameObject placeholderDummy;                              // gameobject variable for storing dummy placeholder
    public GameObject keyBoardPlaceholder;                           // gameobject variable for storing keyboard placeholder
    public Vector2 targetImageSize;                                  // vector2 for storing image resize target size
    public Vector2 placeholderSizeDelta;                             // vector2 for storing placeholder target size

    private bool swipeUp = false;                                    // bool to check if we need to do swipe up animation or not
    private bool moveAnimation;                                      // bool to check if we need to move this button 
    private bool scaleAniamtion;                                     // bool to check if we need to scale this button
    private bool startMoveUpAnimation = false;                       // bool to check if we need to start move up and scale animation of this button
    private bool placeholderAnimation;                               // bool to check if we need to start resize animaiton of placeholder
    private bool EquationMethodCalled;                               // bool to check if equation method is alredy called
    private bool startButtonSnapAnimation = false;                   // bool to check if we need to start snap animation of button

    /// <summary>
    /// Holds one of dropOnDropZoneAnimation, swipeUpAnimation, dropOutSideAnimation,
    /// resizePlaceholderSizeAnimation or resizeNativeSizeAnimation; each one clears
    /// startButtonSnapAnimation when it is done, so assigning a new one replaces whatever was
    /// running.
    /// </summary>
    private AnimationOn runAnimation;                                // delegate to store which animation we need to do
    private Vector3 oldPosition;                                     // Vector3 to check if player is moving up
    private Vector2 nativeSizeDelta;                                 // Vector2 for storing native size of this button
    private Vector3 animationEndPosition;                            // Vector3 where we need to move animate this button
    /// <summary>
    /// Grows by 12 each frame up to 120 in buttonMoveUp and is added to the pointer y in OnDrag, so
    /// the dragged button sits above the pointer.
    /// </summary>
    private float moveUpY;                                           // float to calculate y of move up animation
    private float moveAnimationSpeed = 15f;                          // float for default move speed
    private DG.Tweening.Tweener movingSeq;                           // tween for storing move position 
    private float fullDistance;                                      // float to calculate full distance
    private float startSpeed;                                        // float to calculate speed
    /// <summary>
    /// Width that dropOnDropZoneAnimation grows the placeholder to; initializeSwaipUpAnimation sets
    /// it to the width it computes.
    /// </summary>
    private float placeholderCurrentSize = Constants.maxChildWidth;  // float to calcualte width of placeholder(for resizing)
    private double speed;                                            // double to calculate speed
    /// <summary>
    /// True while no drag is active; OnBeginDrag sets it false and OnEndDrag sets it true again,
    /// and OnDrag and OnEndDrag act only while it is false.
    /// </summary>
    public  bool drop = true;                                       // bool to check if this button is dropped
    /// <summary>
    /// Read only when a number button finishes its return animation, where it triggers an equation
    /// text update.
    /// </summary>
    public bool isGoingToDown;

    private delegate void AnimationOn();

    void Start()
    {
        isDragging = false;
        startMoveUpAnimation = false;
        isEnteredInDropZone = false;
        dropedOnDropZone = false;
        numberBump = false;
        // Overwritten later from the native slot's object in initializeDropOutSideAnimation and
        // initializeResizeNativeSize.
        nativeSizeDelta = transform.GetComponent<RectTransform>().sizeDelta;
        nativeParent = transform.parent;
        nativeSibIndex = transform.GetSiblingIndex();
    }

    void Update()
    {
        // Up to three independent animations can advance in one frame: the stored snap or return
        // step, the lift above the pointer, and the easing of the first child's size.
        if (startButtonSnapAnimation)
            if (runAnimation != null)
                runAnimation();
        if (startMoveUpAnimation)
            buttonMoveUp();
        if (startImageResizeAnimation)
        {
            // Each frame the size moves Time.deltaTime * 15 of the remaining gap; at 60 fps that
            // is 0.25, so a gap of 40 becomes 30, then 22.5, and so on until it is within 0.1 and
            // snaps exactly.
            transform.GetChild(0).GetComponent<RectTransform>().sizeDelta =
                Vector2.Lerp(transform.GetChild(0).GetComponent<RectTransform>().sizeDelta,
                    targetImageSize, Time.deltaTime * 15f);
            if (Vector2.Distance(transform.GetChild(0).GetComponent<RectTransform>().sizeDelta,
                    targetImageSize) <= 0.1f)
            {
                transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = targetImageSize;
                startImageResizeAnimation = false;
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!isDragging)
            if (tag != "NumbersDisable")
                if (transform.parent != GameManagerScript.instance.draggingButtonHolder && drop == true)
                {
                    // While the skip button is shown it stops taking pointer hits for the rest of
                    // the drag; nothing here turns it back on.
                    if (TimerManagerScript.instance.skipShow)
                        if (GameManagerScript.instance.skipButton.GetComponent<Image>().raycastTarget)
                            GameManagerScript.instance.skipButton.GetComponent<Image>().raycastTarget = false;
                    drop = false;
                    //if static anser is visible when drag start then move it to left
                    if (!GameManagerScript.instance.staticAnswerAnimationDone)
                    {
                        TweenAnimations.instance.staticAnswerCenterToLeft();
                        GameManagerScript.instance.staticAnswerAnimationDone = true;
                    }
                    //if banner is visible when drag then close it
                    if (TimerManagerScript.instance.bannerTimer)
                    {
                        TimerManagerScript.instance.bannerTimer = false;
                        TweenAnimations.instance.hideBanner();
                    }
                    isDragging = true;
                    if (transform.parent == DropZoneScript.instance.transform)
                    {
                        swipeUp = false;
                        setPlaceholder();
                    }
                    else
                    {
                        swipeUp = true;
                        isEnteredInDropZone = false;
                        StartCoroutine(setkeyBoardPlaceHolder());
                        transform.SetParent(GameManagerScript.instance.draggingButtonHolder);
                        dropedOnDropZone = false;
                    }
                    SoundManagerScript.instance.playDragSound();
                    // The button jumps to the pointer, and oldPosition becomes the base y for
                    // buttonMoveUp's lift.
                    transform.position = eventData.position;
                    oldPosition = eventData.position;
                    initializeButtonMoveUp();
                }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isDragging && drop == false)
        {
            var oldPos = transform.position.x;
            // Any downward pointer movement clears swipeUp for good, so only a drag that never
            // moved down counts as a swipe up on release.
            if (oldPosition.y > eventData.position.y && swipeUp)
                swipeUp = false;
            transform.position = new Vector3(eventData.position.x,
                eventData.position.y + moveUpY, 0f);             //set transform position 
            oldPosition = eventData.position;                      //check mouse position
            // Entry and exit are decided only by the pointer y against the drop zone's start and
            // end y; isEnteredInDropZone makes pointerEnter go out only while it is false and
            // pointerExit only while it is true.
            if (!isEnteredInDropZone && eventData.position.y >= GameManagerScript.instance.dropZoneStartY &&
                eventData.position.y <= GameManagerScript.instance.dropZoneEndY)
            {
                DropZoneScript.instance.pointerEnter(eventData, this);
            }
            else if (isEnteredInDropZone && (eventData.position.y < GameManagerScript.instance.dropZoneStartY ||
                     eventData.position.y > GameManagerScript.instance.dropZoneEndY))
            {
                DropZoneScript.instance.pointerExit(eventData, this);
            }
            // Horizontal reordering compares the pointer x with the button's x from before this
            // move, so it runs only when the pointer moved left or right.
            if (isEnteredInDropZone)
            {
                // Moving left, the children are scanned from the left. With a child at x 300 and
                // width 90 the threshold is 330, so a pointer at 320 moves the placeholder to that
                // child's index, in front of it.
                if (eventData.position.x < oldPos)
                {
                    for (var i = 0; i < DropZoneScript.instance.transform.childCount; i++)
                    {
                        var child = DropZoneScript.instance.transform.GetChild(i);
                        // Reaching this button's own placeholder first means no button to its left
                        // was passed, so the placeholder stays where it is.
                        if (child.CompareTag("currentPlaceholder") && placeholder)
                            break;
                        // Only children whose tag contains "Button" count, so placeholders and
                        // other objects are skipped.
                        if (child.tag.Contains("Button"))
                        {
                            if (eventData.position.x <
                                child.position.x + (child.GetComponent<RectTransform>().sizeDelta.x / 3))
                            {
                                StartCoroutine(setPlaceholderWhileMoving(i));
                                break;
                            }
                        }
                    }
                }
                else if (eventData.position.x > oldPos)
                {
                    // Moving right, the children are scanned from the right. With a child at x 300
                    // and width 90 the threshold is 270, so a pointer at 280 puts the placeholder
                    // at i + 1, after that child.
                    for (var i = DropZoneScript.instance.transform.childCount - 1; i >= 0; i--)
                    {
                        var child = DropZoneScript.instance.transform.GetChild(i);
                        if (child.CompareTag("currentPlaceholder") && placeholder)
                            break;
                        if (child.tag.Contains("Button"))
                        {
                            if (eventData.position.x >
                                child.position.x - (child.GetComponent<RectTransform>().sizeDelta.x / 3))
                            {
                                StartCoroutine(setPlaceholderWhileMoving(i + 1));
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        print("on end");
        if (isDragging && drop==false)
        {
            drop = true;
            if (isEnteredInDropZone && eventData.pointerDrag.tag != "NumbersDisable")
                if (transform.childCount < 16)
                {
                    isEnteredInDropZone = true;
                    dropedOnDropZone = true;
                }
            SoundManagerScript.instance.playDragSound();
            //if entered in drop zone animation
            if (dropedOnDropZone && !GameManagerScript.instance.gameDone)
            {
                // isDragging stays true while the animation runs, so new drags and taps are
                // ignored until afterEndingAnimation clears it or the button is destroyed.
                isDragging = true;
                print("test1    "+name);
                initializeDropOnDropZoneAnimation(); //initialize animation
            }
            else if (swipeUp && DropZoneScript.instance.transform.childCount < Constants.dropzoneChildLimit && !dropedOnDropZone)
            {
                print("test2    "+name);
                isDragging = true;
                StartCoroutine(initializeSwaipUpAnimation());
            } //if not entered in drop zone but entered in swipe up area
            else
            {
                print("test3    "+name);
                //if not entered in drop zone path and swipe up area
                if (placeholder != null)
                    placeholder.GetComponent<PlaceholderAnimaitonHandler>().initializeResizeAnimationThree();
                resizeOnOut(Constants.maxChildWidth, false);
                isDragging = true;
                initializeDropOutSideAnimation(); //initialize animation
            }
        }
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // A tap moves a keyboard button into the drop zone when it has room, otherwise it plays
        // the wrong sound and shakes; a tap on a drop zone button sends it back to the keyboard.
        if (!isDragging)
            if (tag != "NumbersDisable")
            {
                //if static anser is visible when we click button then move it to left
                if (!GameManagerScript.instance.staticAnswerAnimationDone)
                {
                    TweenAnimations.instance.staticAnswerCenterToLeft();
                    GameManagerScript.instance.staticAnswerAnimationDone = true;
                }
                //if banner is visible when we click button then close it
                if (TimerManagerScript.instance.bannerTimer)
                {
                    TimerManagerScript.instance.bannerTimer = false;
                    TweenAnimations.instance.hideBanner();
                }
                if (transform.parent != DropZoneScript.instance.transform)
                    if (DropZoneScript.instance.transform.childCount < Constants.dropzoneChildLimit)
                    {
                        initializeKeyboardButtonClick();
                        SoundManagerScript.instance.playDragSound();
                    }
                    else
                    {
                        SoundManagerScript.instance.playWrongSound();
                        TweenAnimations.instance.shake(transform);
                    }
                else
                {
                    isDragging = true;
                    initializeClickOnDropZoneAnimation();
                    SoundManagerScript.instance.playDragSound();
                }
            }
    }

    /// <summary>
    /// Leaves a copy in the native slot. A number copy gets the disabled colour and the
    /// "NumbersDisable" tag, so the handlers ignore it until dropOutSideAnimation turns it back on.
    /// An operator copy keeps this button's tag and colours and stays usable at once.
    /// </summary>
    IEnumerator setkeyBoardPlaceHolder()
    {
        if (isNumber)
        {
            tag = "ButtonNumber";
            GetComponentInChildren<Text>().tag = "Text";
            var newButton = Instantiate(GameManagerScript.instance.numberPrefab);
            newButton.GetComponentInChildren<Text>().color = ThemeManagerScript.instance.currentTheme["Background"];
            newButton.GetComponentInChildren<Text>().tag = "Background";
            newButton.GetComponentInChildren<Text>().text = GetComponentInChildren<Text>().text;
            newButton.name = name;
            newButton.GetComponent<Drag>().placeholder = null;
            // Index and parent are read from this button, which must still sit in the keyboard
            // when this part runs.
            newButton.GetComponent<Drag>().nativeSibIndex = transform.GetSiblingIndex();
            newButton.GetComponent<Drag>().nativeParent = transform.parent;
            newButton.GetComponent<Image>().color = ThemeManagerScript.instance.currentTheme["NumbersDisable"];
            newButton.tag = "NumbersDisable";
            newButton.transform.SetParent(nativeParent);
            newButton.transform.SetSiblingIndex(nativeSibIndex);
            newButton.GetComponent<RectTransform>().localScale = transform.localScale;
            // Scale is copied first and set to one only after the frame ends.
            yield return new WaitForEndOfFrame();
            newButton.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        else
        {
            var newButton = Instantiate(GameManagerScript.instance.operatorPrefab);
            // The part of the name after its first nine characters picks the sprite, with "*" and
            // "/" mapped to the sprite names "M" and "D".
            var imageName = transform.name.Substring(9);
            if (imageName == "*")
                imageName = "M";
            else if (imageName == "/")
                imageName = "D";
            // GetComponentsInChildren returns the root's own Image first, so index 1 is the first
            // child Image, the operator symbol.
            newButton.GetComponentsInChildren<Image>()[1].sprite = Utilities.getSprite(imageName);
            newButton.GetComponentsInChildren<Image>()[1].color = GetComponentsInChildren<Image>()[1].color;
            newButton.name = name;
            newButton.GetComponent<Drag>().placeholder = null;
            newButton.GetComponent<Drag>().nativeSibIndex = transform.GetSiblingIndex();
            newButton.GetComponent<Drag>().nativeParent = transform.parent;
            newButton.GetComponent<Image>().color = GetComponentsInChildren<Image>()[0].color;
            newButton.tag = tag;
            newButton.GetComponent<RectTransform>().localScale = transform.localScale;
            newButton.transform.SetParent(nativeParent);
            newButton.transform.SetSiblingIndex(nativeSibIndex);
            yield return new WaitForEndOfFrame();
            // The symbol size is copied only after the frame ends.
            newButton.GetComponentsInChildren<Image>()[1].rectTransform.sizeDelta =
                GetComponentsInChildren<Image>()[1].rectTransform.sizeDelta;
            newButton.GetComponent<RectTransform>().localScale = Vector3.one;
        }
    }

    void setPlaceholder()
    {
        // An old placeholder still in place is shrunk away before the new one is made.
        if (placeholder)
            placeholder.GetComponent<PlaceholderAnimaitonHandler>().initializeResizeAnimationThree();
        placeholder = null;
        placeholder = Instantiate(GameManagerScript.instance.placeholderPrefab);
        placeholder.tag = "currentPlaceholder";
        placeholder.GetComponent<PlaceholderAnimaitonHandler>().drag = this;
        placeholder.name = name;
        placeholder.transform.SetParent(DropZoneScript.instance.transform);
        // The index is read while the button is still in the drop zone, before it is moved to the
        // dragging holder below, so the placeholder takes exactly the button's slot.
        placeholder.transform.SetSiblingIndex(transform.GetSiblingIndex());
        placeholder.GetComponent<LayoutElement>().preferredWidth = Constants.maxChildWidth;
        placeholder.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        isEnteredInDropZone = true;
        dropedOnDropZone = true;
        transform.SetParent(GameManagerScript.instance.draggingButtonHolder);
        // The equation text is refreshed with false as soon as the button leaves the drop zone.
        QuestionManager.instance.UpdateEquationText(false);
    }

    // initialize botton move up animaition
    public void initializeButtonMoveUp()
    {
        // A lift starts from zero. The size tween to full width and height over 0.15 seconds runs
        // only for buttons outside the drop zone, since setPlaceholder has already set
        // isEnteredInDropZone for drop zone buttons.
        moveUpY = 0f;
        startMoveUpAnimation = true;
        if (!isEnteredInDropZone)
            GetComponent<RectTransform>().DOSizeDelta(new Vector2(Constants.maxChildWidth, Constants.maxChildHeight), 0.15f);
    }


    public void buttonMoveUp()
    {
        // The step is per frame, not per second: 12 a frame reaches 120 after ten frames, where it
        // is clamped and the lift stops.
        moveUpY += 12f;
        if (120f - moveUpY <= 0.1f)
        {
            startMoveUpAnimation = false;
            moveUpY = 120f;
        }
        // oldPosition is updated by OnDrag on every move, so the lift follows the pointer's latest
        // y.
        transform.position = new Vector3(transform.position.x, oldPosition.y + moveUpY, transform.position.z);
    }

    IEnumerator setPlaceholderWhileMoving(int index)
    {
        
        // Moves the gap: a new "currentPlaceholder" goes in at index while the old one is renamed
        // "dummy"; after the frame ends the new one grows and the old one shrinks. It reads the
        // old placeholder, so one must already exist, and index counts that old placeholder among
        // the children.
        var tempPlaceholder = Instantiate(GameManagerScript.instance.placeholderPrefab);
        tempPlaceholder.tag = "currentPlaceholder";
        tempPlaceholder.name = gameObject.name;
        placeholder.tag = "placeholder";
        placeholder.name = "placeholder";
        var animationHandler = tempPlaceholder.GetComponent<PlaceholderAnimaitonHandler>();
        animationHandler.drag = this;
        placeholderDummy = placeholder;
        placeholderDummy.name = "dummy";
        placeholder = null;
        tempPlaceholder.transform.SetParent(DropZoneScript.instance.transform);
        tempPlaceholder.transform.SetSiblingIndex(index);
        tempPlaceholder.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        placeholder = tempPlaceholder;
        animationHandler.currentSize = Constants.maxChildWidth;
        yield return new WaitForEndOfFrame();
        placeholder.GetComponent<PlaceholderAnimaitonHandler>().initializeResizeAnimationOne();
        placeholderDummy.GetComponent<PlaceholderAnimaitonHandler>().initializeResizeAnimationThree();
    }
    void initializeDropOnDropZoneAnimation()
    {
        // Reuses the placeholder from the drag if there is one; otherwise a new one is added at
        // the end of the drop zone.
        runAnimation = dropOnDropZoneAnimation;
        if (!placeholder)
        {
            placeholder = Instantiate(GameManagerScript.instance.placeholderPrefab);
            placeholder.tag = "currentPlaceholder";
            placeholder.GetComponent<PlaceholderAnimaitonHandler>().drag = this;
            placeholder.name = gameObject.name;
            placeholder.transform.SetParent(DropZoneScript.instance.transform);
        }
        // The placeholder's position is read right away, not after a frame.
        animationEndPosition = placeholder.transform.position;
        placeholderAnimation = true;
        moveAnimation = true;
        startButtonSnapAnimation = true;
        EquationMethodCalled = false;
        if (startMoveUpAnimation)
            startMoveUpAnimation = false;
    }

    //to do dropOnDropZoneAnimation animation in Update() loop
    void dropOnDropZoneAnimation()
    {
        // The placeholder width grows by 10 a frame up to placeholderCurrentSize, so going from 60
        // to 100 takes four frames.
        if (placeholderAnimation)
        {
            if (placeholder != null)
            {
                placeholder.GetComponent<LayoutElement>().preferredWidth += 10f;
                if (placeholder.GetComponent<LayoutElement>().preferredWidth >= placeholderCurrentSize)
                {
                    placeholder.GetComponent<LayoutElement>().preferredWidth = placeholderCurrentSize;
                    placeholderAnimation = false;
                }
            }
            else
                placeholderAnimation = false;
        }
        if (scaleAniamtion)
        {
            GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(GetComponent<RectTransform>().sizeDelta,
                placeholder.GetComponent<RectTransform>().sizeDelta, Time.deltaTime * 20f);
            if (Vector2.Distance(GetComponent<RectTransform>().sizeDelta, placeholder.GetComponent<RectTransform>()
                .sizeDelta) <= 0.4f)
            {
                scaleAniamtion = false;
                GetComponent<RectTransform>().sizeDelta = placeholder.GetComponent<RectTransform>().sizeDelta;
            }
        }
        if (moveAnimation)
        {
            // At 60 fps the button covers a quarter of the remaining distance each frame; the
            // equation is updated once within 5 units, and the button snaps at 0.4.
            transform.position = Vector3.LerpUnclamped(transform.position, placeholder.transform.position,
                Time.deltaTime * moveAnimationSpeed);
            var dist = Vector3.Distance(transform.position, placeholder.transform.position);
            if (dist <= 5f)
                if (EquationMethodCalled == false)
                {
                    EquationMethodCalled = true;
                    QuestionManager.instance.UpdateEquationText(true);
                }
            if (dist <= 0.4f)
            {
                moveAnimation = false;
                transform.position = placeholder.transform.position;
            }
        }
        // When every step is done the button is placed in the placeholder's slot and the equation
        // is refreshed once more.
        if (!moveAnimation && !scaleAniamtion && !placeholderAnimation)
        {
            startButtonSnapAnimation = false;
            afterEndingAnimation();
            QuestionManager.instance.UpdateEquationText(true);
        }
    }

    IEnumerator initializeSwaipUpAnimation()
    {
        // The running snap is stopped first; the current placeholder is demoted and shrunk, and a
        // new one is added at the end of the drop zone for this button.
        startButtonSnapAnimation = false;
        runAnimation = swipeUpAnimation;
        if (placeholder != null)
        {
            placeholder.tag = "placeholder";
            placeholder.name = "placeholder";
            placeholder.GetComponent<PlaceholderAnimaitonHandler>().initializeResizeAnimationThree();
        }
        placeholder = Instantiate(GameManagerScript.instance.placeholderPrefab);
        placeholder.tag = "currentPlaceholder";
        placeholder.GetComponent<PlaceholderAnimaitonHandler>().drag = this;
        placeholder.name = gameObject.name;
        placeholder.transform.SetParent(DropZoneScript.instance.transform);
        // Waiting for the end of the frame lets the layout place the new placeholder before its
        // position is read.
        yield return new WaitForEndOfFrame();
        animationEndPosition = placeholder.transform.position;
        placeholder.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        // The zone width is split over its children, the new placeholder included; the minus one
        // and the following increment cancel out, so 600 wide with 6 children gives 100, then
        // clamped to maxChildWidth.
        var width = DropZoneScript.instance.GetComponent<RectTransform>().rect.width /
                    DropZoneScript.instance.transform.childCount - 1;
        width++;
        if (width>Constants.maxChildWidth)
            width = Constants.maxChildWidth;
        // Narrow slots also shrink the operator images of this button and of the others in the
        // drop zone.
        resizeOnPut(width, true);
        fullDistance = Vector3.Distance(transform.position, placeholder.transform.position);
        placeholderCurrentSize = width;
        placeholderAnimation = true;
        moveAnimation = true;
        scaleAniamtion = true;
        startButtonSnapAnimation = true;
        EquationMethodCalled = false;
        if (startMoveUpAnimation)
            startMoveUpAnimation = false;
        // startSpeed is the lerp factor swipeUpAnimation uses for the move.
        startSpeed = 12f;
        speed = 0;
    }

    void swipeUpAnimation()
    {
        // A smoothed frame rate of 22 fps or less skips the animation: at 20 fps smoothDeltaTime
        // is 0.05, 1 / 0.05 is 20, so the button jumps to its end state and the finish block below
        // runs in the same frame.
        if (1f/Time.smoothDeltaTime<=22)
        {
            moveAnimation = false;
            transform.position = placeholder.transform.position;
            scaleAniamtion = false;
            this.GetComponent<RectTransform>().sizeDelta = new Vector2(placeholderCurrentSize, Constants.maxChildHeight);
            placeholderAnimation = false;
            placeholder.GetComponent<LayoutElement>().preferredWidth = Constants.maxChildWidth;
        }
        if (placeholderAnimation)
        {
            // The placeholder grows to maxChildWidth, while the button's own width eases toward
            // placeholderCurrentSize.
            placeholder.GetComponent<LayoutElement>().preferredWidth += 10f;
            if (placeholder.GetComponent<LayoutElement>().preferredWidth >= Constants.maxChildWidth)
            {
                placeholder.GetComponent<LayoutElement>().preferredWidth = Constants.maxChildWidth;
                placeholderAnimation = false;
            }
        }
        if (scaleAniamtion)
        {
            this.GetComponent<RectTransform>().sizeDelta =
                Vector2.Lerp(this.GetComponent<RectTransform>().sizeDelta, new Vector2(placeholderCurrentSize, Constants.maxChildHeight), Time.deltaTime * 20);
            if (Vector2.Distance(this.GetComponent<RectTransform>().sizeDelta, new Vector2(placeholderCurrentSize, Constants.maxChildHeight)) <= 0.4f)
            {
                this.GetComponent<RectTransform>().sizeDelta = new Vector2(placeholderCurrentSize, Constants.maxChildHeight);
                scaleAniamtion = false;
            }
        }
        if (moveAnimation)
        {
            // Once the width steps are done, the button also eases toward the placeholder's actual
            // size while it moves.
            if (placeholderAnimation == false && scaleAniamtion == false)
                this.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(this.GetComponent<RectTransform>().sizeDelta,
                    placeholder.GetComponent<RectTransform>().sizeDelta,
                    Time.deltaTime * 20);
            // Clamped lerp at factor 12 moves a fifth of the remaining distance per frame at 60
            // fps; the equation updates within 5 units and the button snaps within 1.
            transform.position =
                Vector3.Lerp(transform.position, placeholder.transform.position, Time.deltaTime * startSpeed);
            var dist = Vector3.Distance(transform.position, placeholder.transform.position);
            if (dist <= 5f)
                if (EquationMethodCalled == false)
                {
                    EquationMethodCalled = true;
                    QuestionManager.instance.UpdateEquationText(true);
                }
            if (dist <= 1f)
            {
                moveAnimation = false;
                transform.position = placeholder.transform.position;
            }
        }
        if (!moveAnimation && !scaleAniamtion && !placeholderAnimation)
        {
            startButtonSnapAnimation = false;
            afterEndingAnimation();
            // The equation is refreshed here only if the move step did not already do it.
            if (!EquationMethodCalled)
            {
                QuestionManager.instance.UpdateEquationText(true);
                EquationMethodCalled = true;
            }
        }
    }

    public void initializeDropOutSideAnimation()
    {
        runAnimation = dropOutSideAnimation;
        animationEndPosition = nativeParent.GetChild(nativeSibIndex).position;
        nativeSizeDelta = nativeParent.GetChild(nativeSibIndex).GetComponent<RectTransform>().sizeDelta;
        moveAnimation = true;
        scaleAniamtion = true;
        startButtonSnapAnimation = true;
        if (startMoveUpAnimation)
            startMoveUpAnimation = false;
    }

    //to do dropOutSideAnimation animation in Update() loop
    void dropOutSideAnimation()
    {
        // Below about 22 fps the return jumps straight to its end; if the game is already done,
        // the game manager is flagged that this happened.
        if (1f/Time.smoothDeltaTime<=22)
        {
            if (GameManagerScript.instance.gameDone)
            {
                GameManagerScript.instance.brokenByFreamRate = true;
            }
            moveAnimation = false;
            scaleAniamtion = false;
            GetComponent<RectTransform>().sizeDelta = nativeSizeDelta;
            transform.position = animationEndPosition;
        }
        if (scaleAniamtion)
        {
            // Unclamped lerp at factor 10 covers about a sixth of the size gap per frame at 60 fps
            // and snaps within 0.1.
            GetComponent<RectTransform>().sizeDelta = Vector2.LerpUnclamped(
                GetComponent<RectTransform>().sizeDelta, nativeSizeDelta, Time.deltaTime * 10f);
            if (Vector2.Distance(GetComponent<RectTransform>().sizeDelta, nativeSizeDelta) <= 0.1f)
            {
                scaleAniamtion = false;
                GetComponent<RectTransform>().sizeDelta = nativeSizeDelta;
            }
        }
        if (moveAnimation)
        {
            transform.position = Vector3.LerpUnclamped(transform.position, animationEndPosition,
                Time.deltaTime * moveAnimationSpeed);
            if (Vector3.Distance(transform.position, animationEndPosition) <= 0.4f)
            {
                moveAnimation = false;
                transform.position = animationEndPosition;
            }
        }
        if (!moveAnimation && !scaleAniamtion)
        {
            startButtonSnapAnimation = false;
            if (isNumber)
            {
                var target = nativeParent.GetChild(nativeSibIndex);
                var c = GetComponent<Image>().color;
                c.a = 1f;
                var c2 = GetComponentInChildren<Text>().color;
                target.GetComponent<Image>().color = c;
                target.GetComponentInChildren<Text>().color = c2;
                if (placeholder != null)
                    placeholder.GetComponent<PlaceholderAnimaitonHandler>().initializeResizeAnimationThree();
                placeholder = null;
                target.GetComponent<Image>().raycastTarget = true;
                target.tag = "ButtonNumber";
                target.GetComponentInChildren<Text>().tag = "Text";
                // A pending bump check is passed to the game manager once and the flag is cleared.
                if (numberBump)
                {
                    numberBump = false;
                    GameManagerScript.instance.checkNumberButtonsForBumb();
                }
                GameManagerScript.instance.checkSkip();
                isDragging = false;
                if (isGoingToDown)
                {
                    QuestionManager.instance.UpdateEquationText(false);
                }
                Destroy(gameObject);
            }
            else
            {
                if (placeholder != null)
                    placeholder.GetComponent<PlaceholderAnimaitonHandler>().initializeResizeAnimationThree();
                placeholder = null;
                GameManagerScript.instance.checkSkip();
                Destroy(gameObject);
            }
        }
    }

    public void initializeClickOnDropZoneAnimation()
    {
        // The index is read before the button leaves the drop zone so the gap placeholder can take
        // its slot.
        var index = gameObject.transform.GetSiblingIndex();
        // childCount still includes this button here, so the width is split over the buttons that
        // stay: 600 wide with 6 children gives 120 for the rest.
        resizeOnOut(DropZoneScript.instance.GetComponent<RectTransform>().rect.width /
                    (DropZoneScript.instance.transform.childCount - 1), true);
        this.transform.SetParent(GameManagerScript.instance.draggingButtonHolder);
        // Without a placeholder, a plain one is made at the button's old slot at full width;
        // either way it is then shrunk, closing the gap while the button flies back.
        if (placeholder == null)
        {
            placeholder = null;
            placeholder = Instantiate(GameManagerScript.instance.placeholderPrefab);
            placeholder.tag = "placeholder";
            placeholder.name = "placeholder";
            placeholder.transform.SetParent(DropZoneScript.instance.transform);
            placeholder.transform.SetSiblingIndex(index);
            placeholder.GetComponent<LayoutElement>().preferredWidth = Constants.maxChildWidth;
            placeholder.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
        placeholder.GetComponent<PlaceholderAnimaitonHandler>().initializeResizeAnimationThree();
        QuestionManager.instance.UpdateEquationText(true);
        initializeDropOutSideAnimation();
    }


    public void initializeKeyboardButtonClick()
    {
        isDragging = true;
        StartCoroutine(setkeyBoardPlaceHolder());
        transform.SetParent(GameManagerScript.instance.draggingButtonHolder);
        StartCoroutine(initializeSwaipUpAnimation());
    }

    public void initializeResizePlaceholderSize()
    {
        // Replaces any running stored animation with easing the button to placeholderSizeDelta.
        runAnimation = resizePlaceholderSizeAnimation;
        startButtonSnapAnimation = true;
    }

    void resizePlaceholderSizeAnimation()
    {
        GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(GetComponent<RectTransform>().sizeDelta,
            placeholderSizeDelta, Time.deltaTime * 15f);
        if (Vector2.Distance(GetComponent<RectTransform>().sizeDelta, placeholderSizeDelta) <= 0.1f)
        {
            GetComponent<RectTransform>().sizeDelta = placeholderSizeDelta;
            startButtonSnapAnimation = false;
        }
    }
    public void initializeResizeNativeSize()
    {
        runAnimation = resizeNativeSizeAnimation;
        // nativeSizeDelta is refreshed from the native slot, but the animation eases to the full
        // width and height constants.
        nativeSizeDelta = nativeParent.GetChild(nativeSibIndex).GetComponent<RectTransform>().sizeDelta;
        startButtonSnapAnimation = true;
    }

    void resizeNativeSizeAnimation()
    {
        GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(GetComponent<RectTransform>().sizeDelta,
            new Vector2(Constants.maxChildWidth, Constants.maxChildHeight), Time.deltaTime * 15f);
        if (Vector2.Distance(GetComponent<RectTransform>().sizeDelta,
                new Vector2(Constants.maxChildWidth, Constants.maxChildHeight)) <= 0.1f)
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(Constants.maxChildWidth, Constants.maxChildHeight);
            startButtonSnapAnimation = false;
        }
    }

    void afterEndingAnimation()
    {
        // The button is inserted at the placeholder's index, which pushes the placeholder one slot
        // right until Destroy removes it at the end of the frame; a placeholder must exist here.
        transform.SetParent(DropZoneScript.instance.transform);
        transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());
        Destroy(placeholder.gameObject);
        placeholder = null;
        isDragging = false;
        GameManagerScript.instance.checkSkip();
    }

    public void resizeOnPut(float placeholderSize, bool checkOthers)
    {
        // Only operator buttons resize, and only for slots narrower than 75: a width of 70 gives
        // 60 by 60 images. With checkOthers, every operator in the drop zone, including one stored
        // on a placeholder's handler, gets the same target.
        if (!isNumber)
            if (placeholderSize < 75)
            {
                startImageResizeAnimation = true;
                targetImageSize = new Vector2(placeholderSize - 10f, placeholderSize - 10f);
                if (checkOthers)
                    for (var i = 0; i < DropZoneScript.instance.transform.childCount; i++)
                    {
                        var t = DropZoneScript.instance.transform.GetChild(i).GetComponent<Drag>();
                        if (t == null)
                            t = DropZoneScript.instance.transform.GetChild(i).GetComponent<PlaceholderAnimaitonHandler>()
                                .drag;
                        if (t != null)
                            if (!t.isNumber)
                            {
                                t.startImageResizeAnimation = true;
                                t.targetImageSize = targetImageSize;
                            }
                    }
            }
    }

    public void resizeOnOut(float placeholderSize, bool checkOthers)
    {
        // Only operator buttons resize: this button's image goes back to 64 by 64. With
        // checkOthers and a width under 75, the other operator buttons directly in the drop zone
        // are set to the width minus 10, while placeholders are skipped.
        if (!isNumber)
        {
            startImageResizeAnimation = true;
            targetImageSize = new Vector2(64f, 64f);
            if (placeholderSize < 75)
                if (checkOthers)
                    for (var i = 0; i < DropZoneScript.instance.transform.childCount; i++)
                    {
                        var t = DropZoneScript.instance.transform.GetChild(i).GetComponent<Drag>();
                        if (t != null && t != this)
                            if (!t.isNumber)
                            {
                                t.startImageResizeAnimation = true;
                                t.targetImageSize = new Vector2(placeholderSize - 10f, placeholderSize - 10f);
                            }
                    }
        }
    }
}
