namespace Com.Plugins.Sound
{
}
