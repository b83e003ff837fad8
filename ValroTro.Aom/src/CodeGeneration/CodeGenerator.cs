/*
 * Contracts for code generation: a resettable context, and a generator that outputs a string
 * either from transaction records or from one event at a path.
 */
using ValroTro.Aom.Events;
using ValroTro.Aom.Tasks;
using ValroTro.Aom.Transactions;


namespace ValroTro.Aom.CodeGeneration
{
    public interface IContext
    {
        void Initialize();
    }

	public interface ICodeGenerator
	{
		void Generate(IContext theContext, Records theTransactions, string rootObjectName, out string Result);
		void Generate(IContext theContext, AomEventArgsBase theEvent, string rootObjectName, string path, out string Result);
	}
}
