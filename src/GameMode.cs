public enum GameMode
{
    Unlimited, Challange
}
