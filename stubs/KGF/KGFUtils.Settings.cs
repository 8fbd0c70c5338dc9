// Stand-in for the KGF settings namespace that mode3_CarController imports; the game's project
// compiles it with the game, since an empty namespace only exists within one compilation.
namespace KGFUtils.Settings {
}
