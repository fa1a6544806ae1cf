/*
 * Enumerates three pairings of coordinate axes: XY, YZ and XZ.
 */
namespace MCMC {
    public enum UVAxis {
        XY,
        YZ,
        XZ
    }
}
