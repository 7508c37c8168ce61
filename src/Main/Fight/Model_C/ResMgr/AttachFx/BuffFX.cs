/// <summary>
/// Two classes with empty constructors and no other members.
/// </summary>
public class BuffFX {
    public BuffFX() {
        
    }

}

public class BuffFXList {
    public BuffFXList() {
        
    }


}
