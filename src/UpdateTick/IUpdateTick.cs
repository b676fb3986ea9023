/*
 * Tick has an empty default body, so implementers may leave it out.
 */
namespace UpdateTick {
    public interface IUpdateTick
    {
        public void Tick(float deltaTime)
        {
            
        }    
    }
}
