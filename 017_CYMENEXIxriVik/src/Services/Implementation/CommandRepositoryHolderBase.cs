/*
 * Lazily creates one shared TCommandRepository, and gives each holder one command repository,
 * built at construction by the subclass factory and then PopulateCommandRepository.
 */
namespace CYMENEX.IxriVik.Services.Implementation {
    public abstract partial class CommandRepositoryHolderBase<TCommandRepository, TOwner> where TCommandRepository : class, new() where TOwner : class, IRichEditControl {
        /// <summary>
        /// Static fields in a generic class are separate for each pair of type arguments, so each
        /// closed holder type keeps its own instance.
        /// </summary>
        static TCommandRepository commandRepositoryHolder;
        readonly IRichEditCommandRepository<TOwner> commandRepository;

        protected abstract IRichEditCommandRepository<TOwner> CreateCommandRepositoryCore();

        static readonly object sync = new object();
        public static TCommandRepository Instance {
            get {
                // Checked again inside the lock so two threads that both pass this first test
                // still create only one instance.
                if (commandRepositoryHolder == null) {
                    lock (sync) {
                        if (commandRepositoryHolder == null) {
                            commandRepositoryHolder = new TCommandRepository();
                        }
                    }
                }
                return commandRepositoryHolder;
            }
        }
        protected CommandRepositoryHolderBase() {
            // This runs during base construction, so the abstract override executes before any
            // derived constructor body.
            this.commandRepository = CreateCommandRepository();
        }

        public IRichEditCommandRepository<TOwner> CommandRepository {
            get { return commandRepository; }
        }

        IRichEditCommandRepository<TOwner> CreateCommandRepository() {
            IRichEditCommandRepository<TOwner> result = CreateCommandRepositoryCore();
            PopulateCommandRepository(result);
            return result;
        }
    }
}
