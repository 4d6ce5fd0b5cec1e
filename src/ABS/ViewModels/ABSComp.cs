/*
 * Plain data holder with three public string fields and an empty constructor.
 */
namespace ABS.ViewModels
{
   public class ABSComp
    {
        public ABSComp () { }

        public string Name;
        public string English;
        public string MyDataProperty;
    }
}
