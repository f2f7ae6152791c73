/// <summary>
/// The firing stages; Initial is 0, the enum's default value.
/// </summary>
public enum FiringState
{
    Initial,
    ChooseAngle,
    ChooseForce
}
