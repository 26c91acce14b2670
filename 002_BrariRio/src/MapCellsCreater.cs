/*
 * Builds a fixed 15 × 31 grid of cell sprites, one per map cell, and shows only the cells whose
 * `MapData` status is Using. The grid is created hidden in Awake; `Show` refreshes the cell states
 * before displaying it, so the overlay matches the map each time it appears.
 */
using UnityEngine;

public class MapCellsCreater : BaseMonoBehaviour {
    public GameObject cellUnit;
    public TextureRegion[] cellTextures;

    /// <summary>
    /// Dimensions must match the loops in Awake and `RefreshCellState`.
    /// </summary>
    private Sprite[,] cells = new Sprite[15, 31];

    void Awake () {
        for (int i=0; i<15; i++){
            for (int j=0; j<31; j++){
                GameObject tempCell = (GameObject)Instantiate(cellUnit);
                cells[i, j] = tempCell.GetComponent<Sprite>();
                tempCell.transform.parent = this.transform;

                Vector2 otherPo = MapData.IJToXY(i, j);
                // Cells sit at the map position from `IJToXY`, shifted by (14, 16), with z −1.001.
                tempCell.transform.position = new Vector3(otherPo.x, otherPo.y, -1.001f) + new Vector3(2 * 7, 2 * 8, 0);
            }
        }

        Hide();
	}

    public void Show() {
        RefreshCellState();
        gameObject.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads the status of every cell on each call; only Using cells stay visible.
    /// </summary>
    public void RefreshCellState() {
        for (int i = 0; i < 15; i++) {
            for (int j = 0; j < 31; j++) {
                if (MapData.instance.GetCellStatus(i, j) == CellStatus.Using) {
                    cells[i, j].gameObject.SetActive(true);
                } else {
                    cells[i, j].gameObject.SetActive(false);
                }
            }
        }
    }
	
	void Update () {
	
	}
}
