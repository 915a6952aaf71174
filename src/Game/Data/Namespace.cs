namespace Com.Game.Data
{
}
