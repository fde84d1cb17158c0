/// <summary>
/// Copies a field's static data into an existing array by calling RuntimeHelpers.InitializeArray
/// through a delegate cached once in a static field.
/// </summary>
static class ArrayInitializerHelper {
    delegate void ArrayInitializer(System.Array array, System.RuntimeFieldHandle fieldHandle);
    private static readonly ArrayInitializer initializer = System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray;
    public static void FillArrayFromField(System.Array array, System.RuntimeFieldHandle fieldHandle) {
        initializer(array, fieldHandle);
    }
}
