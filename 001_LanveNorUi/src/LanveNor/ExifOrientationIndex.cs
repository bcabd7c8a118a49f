namespace LanveNor
{
    /// <summary>
    /// Exif Orientation (SHORT 274) の値。
    /// 反転を含む値（2, 4, 5, 7）は左右反転してから、残りの回転を行う。
    /// 名前は 1 つの値に複数ある（反転前の判定用と、反転後の回転用）。
    /// </summary>
    public enum ExifOrientationIndex
    {
        // 左右反転が必要な値
        TOP_LEFT_SIDE = 2,              // 左右反転
        BOTTOM_RIGHT_SIDE = 4,          // 上下反転（左右反転＋180度）
        LEFT_SIDE_TOP = 5,              // 左右反転＋270度
        LEFT_SIDE_BOTTOM = 7,           // 左右反転＋90度

        // 回転量
        RIGHT_SIDE_TOP = 6,             // 90度
        TOP_LEFT_SIDE_INVER = 7,        // 反転後 90度
        BOTTOM_RIGHT_SIDE_INVER = 3,    // 180度
        LEFT_SIDE_BOTTOM_INVER = 4,     // 反転後 180度
        LEFT_SIDE_TOP_INVER = 8,        // 270度
        RIGHT_SIDE_BOTTOM = 5,          // 反転後 270度
    }

    /// <summary>
    /// 回転角度（度）。ヘッダーの回転タグの値。
    /// </summary>
    public enum RotateIndex
    {
        ROTATE_90 = 90,
        ROTATE_180 = 180,
        ROTATE_270 = 270,
    }
}
