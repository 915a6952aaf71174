namespace Com.Plugins.Quest
{
}
