// Stands in for UCCallbackMessage, the component that Main puts on its own object on the UC
// channel so the UC SDK has a named receiver for its messages. The UC stand-in (UCGameSdk) keeps
// its state itself and sends nothing, so the receiver has no handlers.
using UnityEngine;

public class UCCallbackMessage : MonoBehaviour
{
}
