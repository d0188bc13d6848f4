/*
 * Selects one local transform component: Postion, Rotation or Scale.
 */
namespace M4u
{
    public enum TransformLocalType
    {
        Postion,
        Rotation,
        Scale
    }
}
