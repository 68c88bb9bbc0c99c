/*
 * Resizes grid cells so a fixed number of columns, or rows when m_IsColumn is false, fills the
 * rect. The other count is the child count divided and rounded up, and the space left after
 * spacing and padding is split evenly.
 */
using UnityEngine;
using UnityEngine.UI;


[AddComponentMenu("Layout/Auto Grid Layout Group", 152), ExecuteInEditMode]

public class AutoGridLayout:GridLayoutGroup
{
	[SerializeField]
	bool m_IsColumn;

	[SerializeField]
	int m_Column = 1;

	[SerializeField]
	int m_Row = 1;

	public override void CalculateLayoutInputHorizontal()
	{
		base.CalculateLayoutInputHorizontal();

		float columnCount = -1;
		float rowCount = -1;



		if (m_IsColumn)
		{
			columnCount = m_Column;
			if (columnCount <= 0)
				columnCount = 1;

			// Float division lets the ceiling round up, e.g. 7 children in 3 columns gives 3 rows.
			rowCount = Mathf.CeilToInt(transform.childCount / columnCount);
		}
		else
		{
			rowCount = m_Row;
			if (rowCount <= 0)
				rowCount = 1;

			columnCount = Mathf.CeilToInt(transform.childCount / rowCount);
		}

		// Example: width 300, three columns, spacing.x 10 and no padding gives (300 − 20) / 3 ≈
		// 93.3 per cell.
		float height = rectTransform.rect.height - ((rowCount - 1) * spacing.y) - (padding.top + padding.bottom);
		float width = rectTransform.rect.width - ((columnCount - 1) * spacing.x) - (padding.right + padding.left);

		cellSize = new Vector2(width / columnCount, height / rowCount);
	}

}
