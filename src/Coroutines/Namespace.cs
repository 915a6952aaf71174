namespace Com.Coroutines
{
}
