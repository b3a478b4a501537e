/// <summary>
/// A page that covers the screen while the pages behind it change.
/// </summary>
public class Transition : UIPage {
}
