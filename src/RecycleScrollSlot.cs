/*
 * A slot that a recycling scroll view positions and re-indexes. It reads its position along the
 * scroll axis according to its parent's orientation. It hides itself while its index falls outside
 * the parent's item range.
 */
using UnityEngine;

public class RecycleScrollSlot : ObjectBase
{
	public RecycleScroll parentScroll;
    public int currentSlotIndex = -1;

	public float currentSlotPosition
	{
		get
		{
			return parentScroll.horizontal ? CachedRectTransform.anchoredPosition.x : CachedRectTransform.anchoredPosition.y;
		}
	}

    public virtual void initSlot(int slotIndex)
    {
        currentSlotIndex = slotIndex;

        if (currentSlotIndex < 0 || currentSlotIndex >= parentScroll.slotMaxCount)
        {
            if (CachedGameObject.activeSelf)
            {
                CachedGameObject.SetActive(false);
            }
        }
        else if (!CachedGameObject.activeSelf)
        {
            CachedGameObject.SetActive(true);
        }
    }

    public virtual void refreshSlot()
    { }
}
