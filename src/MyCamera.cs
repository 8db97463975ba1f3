/// <summary>
/// A flag of the map camera: while stopMove is set the camera is to hold still. GuardMode clears it
/// when the scene it enters is not a guard map.
/// </summary>
public static class MyCamera
{
    public static bool stopMove;
}
