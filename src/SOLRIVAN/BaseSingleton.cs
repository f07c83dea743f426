/*
 * Creates one shared T with its parameterless constructor on the first read of GetInstance, kept
 * separately for each closed generic type.
 */
namespace SOLRIVAN
{
    public class BaseSingleton<T> where T : new ()
    {
        private static T instance;

        public static T GetInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }

                return instance;
            }
        }
    }
}
