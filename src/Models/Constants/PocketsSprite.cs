namespace Models.Constants
{
    /// <summary>
    /// The chest picture of each chest level; 0 is the chest every player starts with.
    /// </summary>
    public enum PocketsSprite
    {
        spr_Pocket0 = 0,
        spr_Pocket1 = 1,
        spr_Pocket2 = 2,
        spr_Pocket3 = 3,
    }
}
