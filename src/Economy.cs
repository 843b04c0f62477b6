/*
 * Keeps a static money balance: add credits it, buy deducts only when affordable, and costTest
 * checks affordability; with enable false, every purchase succeeds free.
 */
using System;
public class Economy {
   public static bool enable = true;
   public static double money = 10;
   public static void add(double bonus) {
       if (enable) {
           money += bonus;
       }
   }
   public static Boolean buy(double cost) {
       if (enable) {
           Boolean result = (cost <= money);
           if (result) {
               money -= cost;
           }
           return result;
       }
       // When the economy is disabled, a purchase succeeds without any charge.
       return true;
   }
   public static bool costTest(double cost) {
       return (enable == false) || (cost <= money);
   }
}
