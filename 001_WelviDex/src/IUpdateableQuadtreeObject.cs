/// <summary>
/// A quadtree object that is also updated while active.
/// </summary>
public interface IUpdateableQuadtreeObject : IQuadTreeObject
{
    void DoUpdate();
}
