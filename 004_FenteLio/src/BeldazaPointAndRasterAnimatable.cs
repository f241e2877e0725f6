/*
 * Declares a diagram constructor that creates a diagram against a settable structure, and a
 * factory, also holding a structure, that picks a constructor for a given diagram definition.
 */
namespace FenteLio
{
    public interface IBeldazaDiagramConstructor
    {
        IBeldazaStructure Structure { get; set; }

        IBeldazaDiagram CreateDiagram();
    }

    public interface IBeldazaDiagramConstructorFactory
    {
        IBeldazaStructure Structure { get; set; }
        
        IBeldazaDiagramConstructor CreateConstructorForDefinition(IBeldazaDiagramDefinition diagramDefinition);
    }
}
