/// <summary>
/// One cell of a challenge level: the object code (as GetStringForObject writes it) and its life.
/// </summary>
public class BrickData
{
    public int type;
    public int life;

    public BrickData(int type, int life)
    {
        this.type = type;
        this.life = life;
    }
}
