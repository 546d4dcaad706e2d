/*
 * Classifies field expression errors as syntax errors or semantic errors.
 */
namespace CYMENEX.IxriVik.Fields.Expression {
    public enum ErrorType { Syntax, Semantic  }
}
