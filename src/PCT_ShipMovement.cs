/// <summary>
/// The PCT ship moves as the FENRIZA ship does.
/// </summary>
public class PCT_ShipMovement : FENRIZA_ShipController {
}
