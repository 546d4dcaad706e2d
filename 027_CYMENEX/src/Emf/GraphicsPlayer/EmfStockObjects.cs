namespace CYMENEX.Emf.GraphicsPlayer {
}
