/*
 * Works on a map stored as a flat list of cells, where one row is `columns` indices apart, to
 * decide whether a straight attack hits something, how many cells it spans, and which way to aim.
 * Attack turns a direction code (0 up, 1 down, 2 right, 3 left) into a call to one of four
 * walkers. All four share the same rule for counting steps and stopping, and read `listNoteMap`,
 * `listItemAppear`, `listItemMap`, `columns` and `rows` from the MapControl. GetDirectionAttack
 * chooses a code from the adjacent cells, and GetDirectionAttackTower chooses one from coordinates
 * measured against a four-number zone; every method is static and keeps no state between calls.
 */
using UnityEngine;

public class DragonHelper {
    /// <summary>
    /// Returns the walker's result, a step count or -1 when nothing was hit. An unknown direction
    /// code also gives -1, so a caller cannot tell a bad code from a miss.
    /// </summary>
    public static int Attack(int direction, int indexCell, int indexPlayer, MapControl mapControl, int rangerAttack) {
        int value = 0;
        if (direction == 0) {
            value = ObjectDestroyUp(indexCell, indexPlayer, mapControl, rangerAttack);
            return value;
        } else if (direction == 1) {
            value = ObjectDestroyDown(indexCell, indexPlayer, mapControl, rangerAttack);
            return value;
        } else if (direction == 3) {
            value = ObjectDestroyLeft(indexCell, indexPlayer, mapControl, rangerAttack);
            return value;
        } else if (direction == 2) {
            value = ObjectDestroyRight(indexCell, indexPlayer, mapControl, rangerAttack);
            return value;
        } else
            return -1;
    }

    /// <summary>
    /// Walks upward from indexCell for at most rangerAttack steps, each step looking at the
    /// neighbour above the current cell; the first neighbour that fails the test ends the walk. The
    /// count is returned only if some step set isAttack, otherwise -1. If rangerAttack is zero or
    /// less, the loop never runs and the result is -1. Example with rangerAttack 3: the first
    /// neighbour is 18, so isAttack is set and stepAttack becomes 1; if the second neighbour then
    /// fails, the loop breaks and the method returns 1.
    /// </summary>
    public static int ObjectDestroyUp(int indexCell, int indexPlayer
        , MapControl mapControl, int rangerAttack) {
        int value;
        int stepAttack = 0;
        bool isAttack = false;
        // Read once, because the item list is not changed during the walk.
        int sizeListItem = mapControl.listItemAppear.Count;
        for (int i = 0; i < rangerAttack; i++) {
            value = AiHelper.GetValueNeighboorUp(indexCell, mapControl.listNoteMap,
                    mapControl.columns, mapControl.rows);
            // `&&` binds tighter than `||`, so this reads as (not -1 and an element) or 0 or 18;
            // values 0 and 18 pass without calling IsElement.
            if (value != -1 && AiHelper.IsElement(value) || value == 0 || value == 18) {
                // A 0 neighbour counts as a step but arms the attack only when the cell the walk
                // stands on (indexCell, not the neighbour) is in `listItemAppear` and its
                // `listItemMap` entry is 1, 2 or 3.
                if (value == 0) {
                    if (sizeListItem > 0) {
                        for (int k = 0; k < sizeListItem; k++) {
                            if (mapControl.listItemAppear[k] == indexCell && IsItemGood(indexCell, mapControl.listItemMap)) {
                                isAttack = true;
                            }
                        }
                    }
                } else {
                    isAttack = true;
                }
                stepAttack++;
            } else {
                break;
            }
            // This check comes after the neighbour test, so a failed test breaks out before it
            // runs. The start cell therefore matches the player only if the first neighbour
            // passes.
            if (indexCell == indexPlayer) {
                isAttack = true;
            }
            // Moving up subtracts one full row of indices, e.g. with 10 columns, 25 becomes 15.
            indexCell -= mapControl.columns;
        }
        if (isAttack) {
            return stepAttack;
        }
        return -1;
    }

    /// <summary>
    /// Same walk and result rule as ObjectDestroyUp, but it reads the neighbour below and adds
    /// `columns` on each step.
    /// </summary>
    public static int ObjectDestroyDown(int indexCell, int indexPlayer
        , MapControl mapControl, int rangerAttack) {
        int value;
        int stepAttack = 0;
        bool isAttack = false;
        int sizeListItem = mapControl.listItemAppear.Count;
        for (int i = 0; i < rangerAttack; i++) {
            value = AiHelper.GetValueNeighboorDown(indexCell, mapControl.listNoteMap,
                    mapControl.columns, mapControl.rows);
            if (value != -1 && AiHelper.IsElement(value) || value == 0 || value == 18) {
                if (value == 0) {
                    if (sizeListItem > 0) {
                        for (int k = 0; k < sizeListItem; k++) {
                            if (mapControl.listItemAppear[k] == indexCell && IsItemGood(indexCell, mapControl.listItemMap)) {
                                isAttack = true;
                            }
                        }
                    }
                } else {
                    isAttack = true;
                }
                stepAttack++;
            } else {
                break;
            }
            if (indexCell == indexPlayer) {
                isAttack = true;
            }
            indexCell += mapControl.columns;
        }
        if (isAttack) {
            return stepAttack;
        }
        return -1;
    }

    /// <summary>
    /// Same walk and result rule as ObjectDestroyUp, but it reads the left neighbour and steps one
    /// index lower each time.
    /// </summary>
    public static int ObjectDestroyLeft(int indexCell, int indexPlayer
        , MapControl mapControl, int rangerAttack) {
        int value;
        int stepAttack = 0;
        bool isAttack = false;
        int sizeListItem = mapControl.listItemAppear.Count;
        for (int i = 0; i < rangerAttack; i++) {
            value = AiHelper.GetValueNeighboorLeft(indexCell, mapControl.listNoteMap,
                    mapControl.columns, mapControl.rows);
            if (value != -1 && AiHelper.IsElement(value) || value == 0 || value == 18) {
                if (value == 0) {
                    if (sizeListItem > 0) {
                        for (int k = 0; k < sizeListItem; k++) {
                            if (mapControl.listItemAppear[k] == indexCell && IsItemGood(indexCell, mapControl.listItemMap)) {
                                isAttack = true;
                            }
                        }
                    }
                } else {
                    isAttack = true;
                }
                stepAttack++;
            } else {
                break;
            }
            if (indexCell == indexPlayer) {
                isAttack = true;
            }
            indexCell--;
        }
        if (isAttack) {
            return stepAttack;
        }
        return -1;
    }

    /// <summary>
    /// Same walk and result rule as ObjectDestroyUp, but it reads the right neighbour and steps one
    /// index higher each time.
    /// </summary>
    public static int ObjectDestroyRight(int indexCell, int indexPlayer
        , MapControl mapControl, int rangerAttack) {
        int value;
        int stepAttack = 0;
        bool isAttack = false;
        int sizeListItem = mapControl.listItemAppear.Count;
        for (int i = 0; i < rangerAttack; i++) {
            value = AiHelper.GetValueNeighboorRight(indexCell, mapControl.listNoteMap,
                    mapControl.columns, mapControl.rows);
            if (value != -1 && AiHelper.IsElement(value) || value == 0 || value == 18) {
                if (value == 0) {
                    if (sizeListItem > 0) {
                        for (int k = 0; k < sizeListItem; k++) {
                            if (mapControl.listItemAppear[k] == indexCell && IsItemGood(indexCell, mapControl.listItemMap)) {
                                isAttack = true;
                            }
                        }
                    }
                } else {
                    isAttack = true;
                }
                stepAttack++;
            } else {
                break;
            }
            if (indexCell == indexPlayer) {
                isAttack = true;
            }
            indexCell++;
        }
        if (isAttack) {
            return stepAttack;
        }
        return -1;
    }

    /// <summary>
    /// True only for `listItem` entries 1, 2 or 3. indexCell must be inside the array, or the
    /// lookup throws IndexOutOfRangeException.
    /// </summary>
    public static bool IsItemGood(int indexCell, int[] listItem) {
        switch (listItem[indexCell]) {
            case 1:
                return true;
            case 2:
                return true;
            case 3:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns the first direction code, taken in array order, whose adjacent cell either passes
    /// IsElement or is not -1 and is listed in `listItemAppear`. It returns -1 if no entry
    /// qualifies, including when the array is empty.
    /// </summary>
    public static int GetDirectionAttack(int index, MapControl mapControl, int[] arrayNeighboorRamdom) {
        int valueNeighboor = -1;
        // The array is passed to AiHelper before the scan and read afterwards, so its order after
        // that call decides which direction is tried first. Entries other than 0 to 3 are skipped.
        AiHelper.GetRandomListIndexNeighboor(arrayNeighboorRamdom);
        for (int i = 0; i < arrayNeighboorRamdom.Length; i++) {
            if (arrayNeighboorRamdom[i] == 0) {
                valueNeighboor = AiHelper.GetValueNeighboorUp(index, mapControl.listNoteMap,
                        mapControl.columns, mapControl.rows);

                // An element neighbour returns at once, without looking at the item list.
                if (AiHelper.IsElement(valueNeighboor)) {
                    return 0;
                }
                // The adjacent index is rebuilt here as index minus `columns`; with 10 columns and
                // index 25, the loop looks for 15 in `listItemAppear`.
                if (valueNeighboor != -1) {
                    for (int j = 0; j < mapControl.listItemAppear.Count; j++) {
                        if (index - mapControl.columns == mapControl.listItemAppear[j]) {
                            return 0;
                        }
                    }
                }
            } else if (arrayNeighboorRamdom[i] == 1) {
                valueNeighboor = AiHelper.GetValueNeighboorDown(index, mapControl.listNoteMap,
                        mapControl.columns, mapControl.rows);
                if (AiHelper.IsElement(valueNeighboor)) {
                    return 1;
                }
                if (valueNeighboor != -1) {
                    for (int j = 0; j < mapControl.listItemAppear.Count; j++) {
                        if (index + mapControl.columns == mapControl.listItemAppear[j]) {
                            return 1;
                        }
                    }
                }
            } else if (arrayNeighboorRamdom[i] == 2) {
                valueNeighboor = AiHelper.GetValueNeighboorRight(index, mapControl.listNoteMap,
                        mapControl.columns, mapControl.rows);
                if (AiHelper.IsElement(valueNeighboor)) {
                    return 2;
                }
                if (valueNeighboor != -1) {
                    for (int j = 0; j < mapControl.listItemAppear.Count; j++) {
                        // The right neighbour's index is taken as index + 1; the left case below
                        // uses index - 1.
                        if (index + 1 == mapControl.listItemAppear[j]) {
                            return 2;
                        }
                    }
                }
            } else if (arrayNeighboorRamdom[i] == 3) {
                valueNeighboor = AiHelper.GetValueNeighboorLeft(index, mapControl.listNoteMap,
                        mapControl.columns, mapControl.rows);
                if (AiHelper.IsElement(valueNeighboor)) {
                    return 3;
                }
                if (valueNeighboor != -1) {
                    for (int j = 0; j < mapControl.listItemAppear.Count; j++) {
                        if (index - 1 == mapControl.listItemAppear[j]) {
                            return 3;
                        }
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// zoneTower[0] and [1] bound Y, and [2] and [3] bound X; the X test needs [3] &lt;= X &lt;=
    /// [2], and the Y test needs [1] &lt;= Y &lt;= [0]. The returned codes match Attack's
    /// directions.
    /// </summary>
    public static int GetDirectionAttackTower(int[] zoneTower, int indexX, int IndexY) {
        // Example with zone [5, 2, 8, 4]: X 6, Y 1 gives 1 because 1 < 5; X 6, Y 7 gives 0. X 2, Y
        // 3 fails the X span, passes the Y span, and gives 2 because 2 < 8. X 10, Y 3 gives 3
        // because 10 > 4.
        if (indexX <= zoneTower[2] && indexX >= zoneTower[3]) {
            if (IndexY < zoneTower[0]) {
                return 1;
            }
            if (IndexY > zoneTower[1]) {
                return 0;
            }
        } else if (IndexY <= zoneTower[0] && IndexY >= zoneTower[1]) {
            if (indexX < zoneTower[2]) {
                return 2;
            }
            if (indexX > zoneTower[3]) {
                return 3;
            }
        }
        // Reached when the point lies in neither span, or when a span matched but neither
        // comparison inside it returned.
        return -1;
    }
}
