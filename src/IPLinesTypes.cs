/// <summary>
/// IPLinesPro line kinds: Line draws separate segments from pairs of points, Strip joins every
/// consecutive point.
/// </summary>
public enum TypeLine { Line, Strip }

/// <summary>
/// IPLinesPro line behaviour: Fixed builds quads without a camera, Interactive turns them toward
/// the camera.
/// </summary>
public enum BehaviorLine { Fixed, Interactive }
