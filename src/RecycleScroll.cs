/*
 * Shows a long list in a scroll view by reusing a small fixed set of pooled slots. spawnAllSlots
 * spawns enough slots to cover the viewport plus two, lays them end to end and sets the item
 * count. refreshScroll gives each slot the item index for its position and sizes the content to
 * slotSize times that count. Each frame, Update adds up content movement and, for every full slot
 * length scrolled, moves the slot at one end of m_sortedSlotList to the other end and re-indexes
 * it. The first spawned slot sets the slot size that all these calculations use.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(GraphicRaycaster))]
public class RecycleScroll : ScrollRect {

	RectTransform m_cachedRectTransform;
	public RectTransform cachedRectTransform
	{
		get
		{
			if (m_cachedRectTransform == null)
				m_cachedRectTransform = GetComponent<RectTransform>();
			return m_cachedRectTransform;
		}
	}

	GameObject m_cachedGameObject;
	public GameObject cachedGameObject
	{
		get
		{
			if (m_cachedGameObject == null)
				m_cachedGameObject = gameObject;
			return m_cachedGameObject;
		}
	}

	/// <summary>
	/// This is the base slot's width in a horizontal list and its height otherwise. It stays -1
	/// until spawnAllSlots creates that slot, and Update checks for -1 before doing anything.
	/// </summary>
	public float slotSize
	{
		get
		{
			if (m_baseSlot != null)
				return horizontal ? m_baseSlot.CachedRectTransform.sizeDelta.x : m_baseSlot.CachedRectTransform.sizeDelta.y;
			return -1.0f;
		}
	}

	public int totalSlotSpawnCount
	{
		get
		{
			// Viewport length divided by slot length, plus two so a partial slot can show at each
			// edge. For a 500-high viewport and 100-high slots this gives 500 / 100 + 2 = 7.
			return (int)((horizontal ? cachedRectTransform.rect.width : cachedRectTransform.rect.height) / slotSize + 2);
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Each enable scrolls back to the start and re-indexes the slots. The re-index returns
		// early if no slots have been spawned yet.
		setContentPosition(Vector2.zero);
	}

	public string slotPrefabName = "@RoomSlot";
	int m_slotMaxCount;
	public int slotMaxCount
	{
		get
		{
			return m_slotMaxCount;
		}
	}

	/// <summary>
	/// Holds movement not yet turned into slot moves. Once Update finishes it lies in the range 0
	/// up to, but not including, slotSize.
	/// </summary>
	float m_totalMovePosition;
	float m_lastInitSlotPosition;

	List<RecycleScrollSlot> m_totalSlotList;
	public List<RecycleScrollSlot> totalSlotList
	{
		get
		{
			return m_totalSlotList;
		}
	}
	/// <summary>
	/// Holds the slots in on-screen order, first to last. Update rotates this list, while
	/// m_totalSlotList keeps the spawn order.
	/// </summary>
	List<RecycleScrollSlot> m_sortedSlotList;

	RecycleScrollSlot m_baseSlot;

	bool m_isSpawnedSlots;
    public bool isSpawnedSlots
    {
        get
        {
            return m_isSpawnedSlots;
        }
    }

	public void spawnAllSlots(int slotMaxCount)
	{
		// Runs once. Later calls are ignored whatever count they pass, so refreshSlotMaxCount is
		// the way to change the item count.
		if (m_isSpawnedSlots)
			return;
		m_isSpawnedSlots = true;

        m_totalSlotList = new List<RecycleScrollSlot>();
        m_sortedSlotList = new List<RecycleScrollSlot>();

		// count starts at 1 so the first slot can be spawned and measured. Its size then raises
		// the loop bound to totalSlotSpawnCount.
		int count = 1;
		for (int i = 0; i < count; ++i)
		{
			RecycleScrollSlot slot = ObjectPool.Spawn<RecycleScrollSlot>(slotPrefabName, Vector3.zero, content);
			if (m_baseSlot == null)
			{
				m_baseSlot = slot;
				count = totalSlotSpawnCount;
			}
			// Zeroing the cross-axis offsets makes the slot's edges across the scroll direction
			// match its anchors.
			resetSlotOffset(slot);
			// Slots go end to end from the origin: rightward in a horizontal list and downward in
			// a vertical one, hence the negative y.
			slot.CachedRectTransform.anchoredPosition = horizontal ? new Vector2(slotSize * i, 0.0f) : new Vector2(0.0f, -slotSize * i);
			resetSlotOffset(slot);
			slot.parentScroll = this;

            m_totalSlotList.Add(slot);
            m_sortedSlotList.Add(slot);
		}

		// Setting the item count also indexes every new slot and sizes the content.
		refreshSlotMaxCount(slotMaxCount);
	}

    public virtual void setContentPosition(Vector2 position)
    {
        // Stops inertia so leftover velocity does not carry the content away from the new
        // position.
        StopMovement();

        if (content != null)
        {
            content.anchoredPosition = position;
        }
        
        refreshScroll();
    }

	void resetSlotOffset(RecycleScrollSlot slot)
	{
		Vector2 offsetMin = slot.CachedRectTransform.offsetMin;
		if (horizontal)
			offsetMin.y = 0.0f;
		else
			offsetMin.x = 0.0f;
		slot.CachedRectTransform.offsetMin = offsetMin;

		Vector2 offsetMax = slot.CachedRectTransform.offsetMax;
		if (horizontal)
			offsetMax.y = 0.0f;
		else
			offsetMax.x = 0.0f;
		slot.CachedRectTransform.offsetMax = offsetMax;
	}

	public void refreshSlotMaxCount(int maxCount)
	{
		m_slotMaxCount = maxCount;
		refreshScroll();
	}

    /// <summary>
    /// With syncSlotIndexWithPosition, each slot is re-indexed from where it sits, which hides
    /// slots outside 0 to slotMaxCount - 1. Otherwise slots keep their index and only redraw.
    /// </summary>
    public void refreshScroll(bool syncSlotIndexWithPosition = true)
    {
        if (m_totalSlotList == null)
            return;

        for (int i = 0; i < m_totalSlotList.Count; ++i)
        {
            RecycleScrollSlot slot = m_totalSlotList[i];
            if (syncSlotIndexWithPosition)
                slot.initSlot(calculateSlotIndex(slot.currentSlotPosition));
            else
                slot.refreshSlot();
        }

        // The content length is slotSize times the item count. For 30 items of 100 each, the
        // content is 3000 long along the scroll axis.
        Vector2 contentSize = content.sizeDelta;
        if (horizontal)
            contentSize.x = slotSize * m_slotMaxCount;
        else
            contentSize.y = slotSize * m_slotMaxCount;
        content.sizeDelta = contentSize;
    }

	/// <summary>
	/// Rounds to the nearest slot, for example |-410| / 200 + 0.5 = 2.55, which gives 2. In a
	/// vertical list, positions above 0.1 lie before the first slot and give -1, and in a horizontal
	/// list positions below -0.1.
	/// </summary>
	public int calculateSlotIndex(float slotPosition)
	{
		if (horizontal)
		{
			if (slotPosition < -0.1f)
				return -1;
		}
		else if (vertical)
		{
			if (slotPosition > 0.1f)
				return -1;
		}

		return (int)(System.Math.Abs(slotPosition) / slotSize + 0.5f);
	}

	protected virtual void Update()
	{
		if (content == null || slotSize == -1.0f || m_baseSlot == null)
			return;

		// Movement is summed from frame to frame. A jump made by setContentPosition arrives as one
		// large delta and is worked off one slot length per loop pass. A horizontal content moves
		// left, to negative x, as it scrolls forward.
		float moveDelta = horizontal ? -content.anchoredPosition.x : content.anchoredPosition.y;
		if (moveDelta != m_lastInitSlotPosition)
		{
			m_totalMovePosition += moveDelta - m_lastInitSlotPosition;
			m_lastInitSlotPosition = moveDelta;
		}

		// Scrolled forward: the first slot moves to one slot length past the last. A 250 delta
		// with 100-long slots runs this loop twice and carries 50 over.
		while (m_totalMovePosition >= slotSize)
		{
			m_totalMovePosition -= slotSize;
			float endPosition = 0.0f;
			if (horizontal)
				endPosition = m_sortedSlotList[m_sortedSlotList.Count - 1].CachedRectTransform.anchoredPosition.x + slotSize;
			else
				endPosition = m_sortedSlotList[m_sortedSlotList.Count - 1].CachedRectTransform.anchoredPosition.y - slotSize;
			RecycleScrollSlot slot = m_sortedSlotList[0];
			m_sortedSlotList.RemoveAt(0);
			m_sortedSlotList.Add(slot);

			slot.CachedRectTransform.anchoredPosition = horizontal ? new Vector2(endPosition, 0.0f) : new Vector2(0.0f, endPosition);
			resetSlotOffset(slot);
            slot.initSlot(calculateSlotIndex(slot.currentSlotPosition));
		}

		// Scrolled back: the last slot moves to one slot length before the first. This repeats
		// until the carried movement is no longer negative.
		while (m_totalMovePosition < 0.0f)
		{
			m_totalMovePosition += slotSize;
			float endPosition = 0.0f;
			if (horizontal)
				endPosition = m_sortedSlotList[0].CachedRectTransform.anchoredPosition.x - slotSize;
			else
				endPosition = m_sortedSlotList[0].CachedRectTransform.anchoredPosition.y + slotSize;
			RecycleScrollSlot slot = m_sortedSlotList[m_sortedSlotList.Count - 1];
			m_sortedSlotList.Remove(slot);
			m_sortedSlotList.Insert(0, slot);

			slot.CachedRectTransform.anchoredPosition = horizontal ? new Vector2(endPosition, 0.0f) : new Vector2(0.0f, endPosition);
			resetSlotOffset(slot);
            slot.initSlot(calculateSlotIndex(slot.currentSlotPosition));
		}
	}
}
