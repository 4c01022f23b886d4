// Stand-in for the Facebook SDK for Unity: GameConfig imports its namespace and calls nothing of it.
namespace Facebook.Unity
{
}
