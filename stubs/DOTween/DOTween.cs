// Stand-in for the DOTween plug-in: the scripts name its namespace but call nothing in it.
namespace DG.Tweening { }
