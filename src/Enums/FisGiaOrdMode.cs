/*
 * Declares one enumeration whose two members take the implicit values zero and one.
 */
namespace AttestatDocsGen.Enums
{
    public enum FisGiaOrdMode
    {
        Certification,
        Estimate
    }
}
