// The namespace of the interface scripts that Master and MainCharStatePogo import; none of its
// classes is part of this code.
namespace Assets.Scripts.UI.NewGUI {
}
