// Assembly attributes of the dratenix DSL.
[assembly: System.CLSCompliant(true)]
