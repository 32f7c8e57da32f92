/*
 * Base class for entities; it declares only a public parameterless constructor.
 */
namespace Eltetec.Common.Entities
{
    public class Entity
    {
        public Entity() { }
    }
}
