using System;
using System.Collections.Generic;

[ModelType(MiteZa.io.FTypes.FStl)]
public class StlModel : ClonedObject, IPropertyHost
{
}
