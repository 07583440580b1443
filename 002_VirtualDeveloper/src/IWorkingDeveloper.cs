/*
 * The three change levels the command line can request: little, standard and big.
 */
namespace VirtualDeveloper {
    public interface IWorkingDeveloper {
        void LittleChanges();
        void StandardChanges();
        void BigChanges();
    }
}
