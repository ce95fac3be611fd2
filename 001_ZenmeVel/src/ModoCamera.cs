/*
 * Lists the camera's modes; Centralizado, its single member, is passed to Camera.
 */
namespace ZenmeVel
{
    public enum ModoCamera
    {
        Centralizado
    }
}
