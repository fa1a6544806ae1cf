/*
 * Contract for objects that hold a settable list of generators and take one generator through a
 * method.
 */
using System.Collections.Generic;

public interface IGeneratorResponsible
{
    List<GeneratorBase> Generators { get; set; }

    void Generator(GeneratorBase gen);
}
