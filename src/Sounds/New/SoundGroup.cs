namespace Com.Sounds.New
{
    public enum SoundGroup
    {
        sound,
        music
    }
}
