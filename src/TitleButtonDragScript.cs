/*
 * Lets a title button be dragged out of a drop zone and then settle back into the zone's layout,
 * using placeholder objects to hold its slot. OnBeginDrag moves the button into a separate holder
 * and leaves a full-width placeholder at its sibling index. It also starts a lift, advanced each
 * frame by Update. As the pointer moves sideways, OnDrag compares its x with nearby buttons and
 * inserts a new placeholder while the previous one shrinks away. OnEndDrag starts a per-frame snap
 * toward the placeholder; when it finishes, the button takes the placeholder's index and the
 * manager's timer check runs. A second routine sends a button back to nativeSibIndex along a
 * curved DOTween path.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TitleButtonDragScript : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler, IPointerClickHandler
{
    private delegate void AnimationOn();
    /// <summary>
    /// Sibling index recorded in Start; rePositionAnimation treats it as the button's home slot.
    /// </summary>
    public int nativeSibIndex;
    public GameObject placeholder;
    public GameObject placeholderDummy;
    /// <summary>
    /// OnBeginDrag requires isDragging false and drop true, so a new drag cannot start until the
    /// previous drop has fully settled and isDragging is cleared.
    /// </summary>
    public bool isDragging = false;
    /// <summary>
    /// Set false when a drag begins and true when it ends; OnDrag and OnEndDrag only act while it
    /// is false.
    /// </summary>
    private bool drop = true;
    /// <summary>
    /// moveAnimation and placeholderAnimation are the two halves of the drop snap; it ends only
    /// when both are false.
    /// </summary>
    private bool moveAnimation = false;
    private bool scaleAniamtion = false;
    private bool startMoveUpAnimation = false;
    private bool placeholderAnimation = false;
    private bool startButtonSnapAnimation = false;
    /// <summary>
    /// Run every frame by Update while startButtonSnapAnimation is set; it is pointed at
    /// dropOnDropZoneAnimation on drop.
    /// </summary>
    private AnimationOn runAnimation;
    private float moveAnimationSpeed = 15f;
    private Vector3 oldPosition;
    private Vector3 animationEndPosition;
    /// <summary>
    /// Vertical lift added on top of the pointer's y while dragging; it rises to 120.
    /// </summary>
    private float moveUpY = 0f;
    /// <summary>
    /// Whether the button was above the drop zone at drop time; rePositionAnimation reads it to
    /// choose which way the path bows.
    /// </summary>
    private bool itsTop;
    private bool directionChange;
    void Start()
    {
        nativeSibIndex = transform.GetSiblingIndex();
    }
    void Update()
    {
        if (startButtonSnapAnimation && runAnimation != null) { runAnimation(); }
        if (startMoveUpAnimation) { buttonMoveUp(); }
    }

    #region DragHandle Override
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Only a button that still sits in the drop zone can be picked up; once lifted its parent
        // is draggingButtonHolder.
        if (!isDragging && transform.parent == TitleAnimationManagerScript.instance.dropZone && drop)
        {
            drop = false;
            TitleAnimationManagerScript.instance.stopTimer();
            isDragging = true;
            // Runs before the position change so the button's current sibling index is copied to
            // the placeholder before the button leaves the zone.
            setPlaceholder();
            transform.position = eventData.position;
            SoundManagerScript.instance.playDragSound();
            initializeButtonMoveUp();
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (isDragging && transform.parent == TitleAnimationManagerScript.instance.draggingButtonHolder && !drop)
        {
            // Captured before the move so the sign of the change gives the drag direction.
            float oldX = transform.position.x;
            transform.position = new Vector3(eventData.position.x, eventData.position.y + moveUpY, 0);
            oldPosition = eventData.position;
            // Moving left scans from the first child onward and puts the placeholder before the
            // first button whose x + width/3 lies right of the pointer. Example: a button at x
            // 400, width 120, gives 440; a pointer at 430 inserts at that button's index.
            if (eventData.position.x < oldX)
            {
                for (int i = 0; i < TitleAnimationManagerScript.instance.dropZone.childCount; i++)
                {
                    Transform currentButton = TitleAnimationManagerScript.instance.dropZone.GetChild(i);
                    //set placeholder itself
                    if (currentButton.CompareTag("currentPlaceholder") && placeholder) { break; }
                    //not set placeholder itself
                    if (currentButton.tag.Contains("Button"))
                    {
                        if (eventData.position.x < currentButton.position.x + currentButton.GetComponent<RectTransform>().sizeDelta.x / 3f)
                        {
                            StartCoroutine(setPlaceholderWhileMoving(i));
                            break;
                        }
                    }
                }
            }
            else if (eventData.position.x > oldX)
            {
                // Moving right mirrors the left scan: it runs from the last child backward, tests
                // x − width/3, and inserts after the matching button.
                for (int i = TitleAnimationManagerScript.instance.dropZone.childCount - 1; i >= 0; i--)
                {
                    Transform currentButton = TitleAnimationManagerScript.instance.dropZone.GetChild(i);
                    //set placeholder itself
                    if (currentButton.CompareTag("currentPlaceholder") && placeholder) { break; }
                    //not set placeholder itself
                    if (currentButton.tag.Contains("Button"))
                    {
                        if (eventData.position.x > currentButton.position.x - currentButton.GetComponent<RectTransform>().sizeDelta.x / 3f)
                        {
                            StartCoroutine(setPlaceholderWhileMoving(i + 1));
                            break;
                        }
                    }
                }
            }
        }

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (isDragging && transform.parent == TitleAnimationManagerScript.instance.draggingButtonHolder && !drop)
        {
            // isDragging stays true until afterEndingAnimation finishes, which keeps a new drag
            // from starting mid-snap.
            drop = true;
            SoundManagerScript.instance.playDragSound();
            initializeDropOnDropZoneAnimation();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {

    }
    #endregion
    /// <summary>
    /// The old placeholder, if any, is told to shrink and destroy itself. The new one is full width
    /// at the button's index, so the row does not shift when the button is reparented out of the
    /// zone.
    /// </summary>
    private void setPlaceholder()
    {
        if (placeholder) { placeholder.GetComponent<TitlePlaceholderAnimationHandler>().initializeResizeAnimationThree(); }
        placeholder = null;
        placeholder = Instantiate(TitleAnimationManagerScript.instance.placeholderPrefab);
        placeholder.tag = "currentPlaceholder";
        placeholder.GetComponent<TitlePlaceholderAnimationHandler>().drag = this;
        placeholder.name = gameObject.name;
        placeholder.transform.SetParent(TitleAnimationManagerScript.instance.dropZone);
        placeholder.transform.SetSiblingIndex(transform.GetSiblingIndex());
        placeholder.GetComponent<LayoutElement>().preferredWidth = TitleAnimationManagerScript.instance.size;
        placeholder.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        transform.SetParent(TitleAnimationManagerScript.instance.draggingButtonHolder);
    }
    public void initializeButtonMoveUp()
    {
        moveUpY = 0f;
        startMoveUpAnimation = true;
    }
    /// <summary>
    /// Adds 6 per frame, so the lift reaches 120 after 20 frames, where it is clamped and stopped.
    /// The base is the last pointer y stored in oldPosition.
    /// </summary>
    public void buttonMoveUp()
    {
        moveUpY += 6f;
        if (120f - moveUpY <= .1f) { startMoveUpAnimation = false; moveUpY = 120f; }
        transform.position = new Vector3(transform.position.x, oldPosition.y + moveUpY, transform.position.z);
    }
    /// <summary>
    /// Swaps in a new current placeholder at index. The old one loses the "currentPlaceholder" tag
    /// and name, so OnDrag scans no longer stop at it. It is kept as placeholderDummy until its
    /// shrink starts.
    /// </summary>
    private IEnumerator setPlaceholderWhileMoving(int index)
    {
        GameObject tempPlaceholder = Instantiate(TitleAnimationManagerScript.instance.placeholderPrefab);
        tempPlaceholder.tag = "currentPlaceholder";
        tempPlaceholder.name = gameObject.name;
        placeholder.tag = "placeholder";
        placeholder.name = "placeholder";
        TitlePlaceholderAnimationHandler animationHandler = tempPlaceholder.GetComponent<TitlePlaceholderAnimationHandler>();
        animationHandler.drag = this;
        placeholderDummy = placeholder;
        placeholderDummy.name = "dummy";
        placeholder = null;
        tempPlaceholder.transform.SetParent(TitleAnimationManagerScript.instance.dropZone);
        tempPlaceholder.transform.SetSiblingIndex(index);
        tempPlaceholder.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        placeholder = tempPlaceholder;
        // The new placeholder grows toward this width in initializeResizeAnimationOne.
        animationHandler.currentSize = TitleAnimationManagerScript.instance.size;
        
        // The grow and shrink tweens start only after the frame in which the new placeholder was
        // inserted.
        yield return new WaitForEndOfFrame();
        placeholder.GetComponent<TitlePlaceholderAnimationHandler>().initializeResizeAnimationOne();
        placeholderDummy.GetComponent<TitlePlaceholderAnimationHandler>().initializeResizeAnimationThree();
    }
    private void initializeDropOnDropZoneAnimation()
    {
        // itsTop is stored here for rePositionAnimation.
        itsTop = TitleAnimationManagerScript.instance.dropZone.transform.position.y < transform.position.y;
        runAnimation = dropOnDropZoneAnimation;
        // If no placeholder exists, one is created under the manager's own object so the snap
        // still has a target.
        if (!placeholder)
        {
            placeholder = Instantiate(TitleAnimationManagerScript.instance.placeholderPrefab);
            placeholder.tag = "currentPlaceholder";
            placeholder.GetComponent<TitlePlaceholderAnimationHandler>().drag = this;
            placeholder.name = gameObject.name;
            placeholder.transform.SetParent(TitleAnimationManagerScript.instance.gameObject.transform);
        }
        animationEndPosition = placeholder.transform.position;
        placeholderAnimation = true;
        moveAnimation = true;
        startButtonSnapAnimation = true;
        // Stops the lift so it no longer overrides the button's y while the snap moves it.
        if (startMoveUpAnimation) { startMoveUpAnimation = false; }
    }

    /// <summary>
    /// Width grows 10 per frame up to the manager's size. Position is re-read each frame because
    /// the layout moves the placeholder as it widens.
    /// </summary>
    private void dropOnDropZoneAnimation()
    {
        if (placeholderAnimation)
        {
            placeholder.GetComponent<LayoutElement>().preferredWidth += 10f;
            if (placeholder.GetComponent<LayoutElement>().preferredWidth >= TitleAnimationManagerScript.instance.size)
            {
                placeholder.GetComponent<LayoutElement>().preferredWidth = TitleAnimationManagerScript.instance.size;
                placeholderAnimation = false;
            }
        }
        if (moveAnimation)
        {
            // The factor is deltaTime × 15, about 0.25 at 60 fps, so each frame closes roughly a
            // quarter of the gap. A frame longer than about 0.067 s pushes the factor past 1, and
            // the unclamped lerp overshoots.
            transform.position = Vector3.LerpUnclamped(transform.position, placeholder.transform.position, Time.deltaTime * moveAnimationSpeed);
            float distance = Vector3.Distance(transform.position, placeholder.transform.position);
            if (distance <= .4f)
            {
                moveAnimation = false;
                transform.position = placeholder.transform.position;
            }
        }
        if (!moveAnimation && !placeholderAnimation)
        {
            // Cleared before starting the coroutine so Update does not start it again next frame.
            startButtonSnapAnimation = false;
            StartCoroutine(afterEndingAnimation());
        }
    }
    /// <summary>
    /// Inserting the button at the placeholder's index pushes the placeholder one slot right, and
    /// then the placeholder is destroyed. The timer check follows after a short wait.
    /// </summary>
    IEnumerator afterEndingAnimation()
    {
        transform.SetParent(TitleAnimationManagerScript.instance.dropZone);
        transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());
        Destroy(placeholder.gameObject);
        placeholder = null;
        isDragging = false;
        yield return new WaitForSeconds(.01f);
        TitleAnimationManagerScript.instance.checkStartTimer();
    }

    /// <summary>
    /// After 0.1 s, a button that is off its native index counts children whose tag contains
    /// "Button". When the count reaches nativeSibIndex + 1, the target slot is after that child if
    /// the button came from the left, or before it otherwise.
    /// </summary>
    IEnumerator rePositionAnimation()
    {
        yield return new WaitForSeconds(.1f);
        if (transform.GetSiblingIndex() != nativeSibIndex)
        {
            //새로 그려줄 버튼이 왼쪽에서 왔으면 true
            bool itsFromLeft = nativeSibIndex > transform.GetSiblingIndex();
            //새로 버튼이 흐를 자리찾기
            int newIndex = nativeSibIndex;
            //네이티브 인덱스 자리 = 이전에 있던 버튼 찾기
            int allChild = 0;
            for (int i = 0; i < TitleAnimationManagerScript.instance.dropZone.childCount; i++)
            {
                //내가 아닌 모든 버튼찾기
                Transform currentChild = TitleAnimationManagerScript.instance.dropZone.GetChild(i);
                if (currentChild.tag.Contains("Button"))
                {
                    allChild += 1;
                    if (allChild == nativeSibIndex + 1)
                    {
                        //이 버튼을 기준으로 해서 애니메이션이 끝난 이후 index정할것!
                        if (itsFromLeft) { newIndex = i + 1; }
                        else { newIndex = i; }
                        break;
                    }
                }
            }
            //placeholder 생성
            if (placeholder) { placeholder.GetComponent<TitlePlaceholderAnimationHandler>().initializeResizeAnimationThree(); }
            placeholder = null;
            placeholder = Instantiate(TitleAnimationManagerScript.instance.placeholderPrefab);
            placeholder.tag = "currentPlaceholder";
            placeholder.GetComponent<TitlePlaceholderAnimationHandler>().drag = this;
            placeholder.name = name;
            placeholder.transform.SetParent(TitleAnimationManagerScript.instance.dropZone);
            placeholder.transform.SetSiblingIndex(newIndex);
            placeholder.GetComponent<TitlePlaceholderAnimationHandler>().currentSize = TitleAnimationManagerScript.instance.size;
            placeholder.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            placeholderDummy = Instantiate(TitleAnimationManagerScript.instance.placeholderPrefab);
            placeholderDummy.transform.SetParent(TitleAnimationManagerScript.instance.dropZone);
            // The dummy holds full width at the button's current index, so the row does not
            // collapse when the button leaves.
            placeholderDummy.transform.SetSiblingIndex(transform.GetSiblingIndex());
            placeholderDummy.GetComponent<LayoutElement>().preferredWidth = TitleAnimationManagerScript.instance.size;
            placeholderDummy.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            //moveAnimation을 위해 부모를 bar로 변경 
            transform.SetParent(TitleAnimationManagerScript.instance.draggingButtonHolder);
            //끝나는지점 포지션 구하기
            //moveAnimation으로 포지션 넘어가기
            yield return new WaitForEndOfFrame();
            // The path's middle point is the halfway point, pushed vertically by half the
            // horizontal gap, which is capped at 300. Example: a gap of 500 is capped to 300,
            // giving an offset of 150, downward if itsTop and upward otherwise.
            animationEndPosition = Vector3.Lerp(transform.position, placeholder.transform.position, .5f);
            float addingX = Mathf.Abs(transform.position.x - placeholder.transform.position.x);
            float addingY = Mathf.Abs(transform.position.y - placeholder.transform.position.y);
            if (addingX > 300f) { addingX = 300f; }
            if (itsTop)
                animationEndPosition += new Vector3(0, -addingX / 2f, 0);
            else
                animationEndPosition += new Vector3(0, addingX / 2f, 0);
            Vector3 second;
            Vector3 third;
            if (itsFromLeft)
            {
                // Side points sit 1/15 of the gaps either side of the middle point, swapped by
                // direction. Example: addingX 300 gives 20 along x.
                second = animationEndPosition + new Vector3(addingX / 15f, addingY/15f, 0);
                third = animationEndPosition + new Vector3(-addingX / 15f, -addingY / 15f, 0);
            }
            else
            {
                second = animationEndPosition + new Vector3(-addingX / 15f, -addingY / 15f, 0);
                third = animationEndPosition + new Vector3(addingX / 15f, addingY / 15f, 0);
            }
            Vector3[] paths = { transform.position, second, animationEndPosition, third };
            // A 0.5 s Catmull-Rom path, then a straight move to the placeholder's current
            // position.
            transform.DOPath(paths, .5f, PathType.CatmullRom).OnComplete(() => { initializeResetPosition(); });
            print(addingX);
            //resizeAnimation placholder
            placeholder.GetComponent<TitlePlaceholderAnimationHandler>().initializeResizeAnimationOne();
            placeholderDummy.GetComponent<TitlePlaceholderAnimationHandler>().initializeResizeAnimationThree();
        }
        else
        {
            // The button is already home, so only the dragging flag is cleared.
            isDragging = false;
        }
    }
    /// <summary>
    /// Moves over 0.4 s with InQuad easing, then finalizes like afterEndingAnimation but without
    /// the timer check.
    /// </summary>
    public void initializeResetPosition()
    {
        transform.DOMove(placeholder.transform.position, .4f, false).SetEase(Ease.InQuad).OnComplete(() => 
        {
            transform.SetParent(TitleAnimationManagerScript.instance.dropZone);
            transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());
            Destroy(placeholder.gameObject);
            placeholder = null;
            isDragging = false;
        });
    }
}
