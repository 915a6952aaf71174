namespace Com.Game.Quest
{
}
