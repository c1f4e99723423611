using UnityEngine;

public static class MapHelper {
    /// <summary>
    /// One shared array is reused by every call. Each result is overwritten by the next call, so
    /// copy it if it must be kept.
    /// </summary>
    public static int[] arrayCoordinates = new int[2];

    /// <summary>
    /// Get the coordinate of the specified index
    /// </summary>
    /// <param name="index">The index that need to find coordinate</param>
    /// <param name="mapController">Information of the map</param>
    /// <returns>Contain the X coordination and Y coordination</returns>
    public static int[] GetCoordinates(int index, MapControl mapController) {
        // Row-major layout. For example, with 10 columns, index 23 gives X 3 and Y 2.
        arrayCoordinates[0] = index % mapController.columns;
        arrayCoordinates[1] = index / mapController.columns;
        return arrayCoordinates;
    }

    /// <summary>
    /// Returns the squared distance using x and y only, with z ignored. It is good for comparing
    /// distances without a square root. For example, points (0,0) and (3,4) give 25.
    /// </summary>
    public static float GetDistanceX2(Vector3 input1, Vector3 input2) {
        return (input1.x - input2.x) * (input1.x - input2.x)
            + (input1.y - input2.y) * (input1.y - input2.y);
    }
}
