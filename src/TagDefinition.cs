/// <summary>
/// The names the scripts compare with: the main menu scene's name and the tags that the level's
/// objects carry.
/// </summary>
public class TagDefinition
{
    public const string MainmenuTag = "Main menu";
    public const string EnemyTag = "Enemy";
    public const string GoodPeopleTag = "GoodPeople";
    public const string BulletTag = "Bullet";
}
