/*
 * Joins all arguments, strings or objects, in order into one string with a StringBuilder; an empty
 * argument list gives an empty string.
 */
using UnityEngine;
using System.Text;

public class StringUtil   {

	public static string Append(params string[] args)
	{
		StringBuilder sb = new StringBuilder();
		for(int i=0; i<args.Length; i++)
		{
			sb.Append(args[i]);
		}
		return sb.ToString();
	}
	
	public static string Append(params object[] args)
	{
		StringBuilder sb = new StringBuilder();
		for(int i=0; i<args.Length; i++)
		{
			sb.Append(args[i]);
		}
		return sb.ToString();
	}
	
}
