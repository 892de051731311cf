/// <summary>
/// Skill slot types, as indexes of SkillCommand._PRE.
/// </summary>
public enum SkillType
{
    zhudong = 1,
    beidong1 = 2,
    beidong2 = 3,
}
